namespace privetia
{
    /// <summary>
    /// The washed wools, poured into the wool machine by dragging them into it.
    /// </summary>
    public class WoolsForWoolMachine : WoolForDrag
    {
        private bool isPoured;
        public bool IsPoured { get { return isPoured; } }

        protected override void PutIn()
        {
            isPoured = true;
            gameObject.SetActive(false);
        }
    }
}
