namespace DragonBones
{
    /// <summary>
    /// - The armature proxy interface.
    /// </summary>
    /// <remarks>
    /// Typically, in different platforms, you need to inherit and implement this interface.
    /// The instance of the inheritance class is the proxy for the C # logic for the armature of the different platforms.
    /// (For example: a game engine implement a player to play the car animations, at this point, need to inherit the implementation)
    /// To complete the replacement of the engine code.
    /// </remarks>
    /// <version>DragonBones 4.5</version>
    /// <language>en_US</language>
    public interface IArmatureProxy : IEventDispatcher<EventObject>
    {
        /// <private/>
        void _onClear();

        /// <summary>
        /// - Dispose the instance and the Armature instance. (The Armature instance will be return to the object pool)
        /// </summary>
        /// <param name="disposeProxy">- Whether dispose proxy.</param>
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        void Dispose(bool disposeProxy);

        /// <summary>
        /// - The armature.
        /// </summary>
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        Armature armature
        {
            // Read-only. Per the summary above, Dispose returns this Armature to the object pool,
            // so do not keep it afterwards.
            get;
        }

        /// <summary>
        /// - The animation player.
        /// </summary>
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        Animation animation
        {
            // Read-only player for this proxy's armature, used to start, fade and query
            // animations.
            get;
        }
    }
}
