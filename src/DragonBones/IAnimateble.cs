namespace DragonBones
{
    /// <summary>
    /// - The interface of the animation object, for WorldClock instance update.
    /// </summary>
    /// <see cref="DragonBones.WorldClock" />
    /// <version>DragonBones 3.0</version>
    /// <language>en_US</language>
    public interface IAnimateble
    {
        /// <summary>
        /// - Update the animation using this method typically by the dragonBones instance to update animation.
        /// </summary>
        /// <param name="passedTime">- The delta time. (In seconds)</param>
        /// <see cref="DragonBones.DragonBones.AdvanceTime()" />
        /// <version>DragonBones 3.0</version>
        /// <language>en_US</language>
        void AdvanceTime(float passedTime);

        /// <summary>
        /// - Deprecated, please refer to {@link #dragonBones.IArmatureProxy#clock}{@link dragonBones.Armature#clock}.
        /// </summary>
        /// <see cref="DragonBones.WorldClock" />
        /// <deprecated>DragonBones 4.5</deprecated>
        /// <language>en_US</language>
        WorldClock clock
        {
            // Deprecated as the summary states; the armature's own clock replaces it.
            get;
            // Setting it moves the object to a different WorldClock that drives AdvanceTime.
            set;
        }
    }
}
