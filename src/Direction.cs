namespace privetia
{
    /// <summary>
    /// The way a crow faces as it flies.
    /// </summary>
    public enum Direction
    {
        Left,
        Right
    }
}
