/*
 * Names the food kinds as integers 0 through 4.
 */
namespace privetia
{
    public enum FoodType
    {
        Grass = 0,
        Bamboo = 1,
        Meat = 2,
        Leaf = 3,
        Carrot = 4
    }
}
