namespace privetia { public class CrowBoss : CrowStone { public int Health { set { } } public int BaseHealth { get { return 3; } } } }
