namespace DragonBones
{
    /// <summary>
    /// - A delegate type to delegate invoke the handler function.
    /// </summary>
    /// <version>DragonBones 3.0</version>
    /// <language>en_US</language>
    public delegate void ListenerDelegate<T>(string type, T eventObject);

    /// <summary>
    /// - The interface with event dispatch.
    /// </summary>
    /// <version>DragonBones 3.0</version>
    /// <language>en_US</language>
    public interface IEventDispatcher<T>
    {
        /// <summary>
        /// - Checks whether the object has any listeners registered for a specific type of event.
        /// </summary>
        /// <param name="type">- The event type.</param>
        /// <version>DragonBones 4.5</version>
        /// <language>en_US</language>
        bool HasEventListener(string type);

        /// <summary>
        /// - Adds an event listener function do not specify an owner, otherwise it will cause memory leaks.
        /// </summary>
        /// <param name="type">- The event type.</param>
        /// <param name="listener">- The event listener.</param>
        /// <version>DragonBones 3.0</version>
        /// <language>en_US</language>
        void AddEventListener(string type, ListenerDelegate<T> listener);

        /// <summary>
        /// - Removes an event listener.
        /// </summary>
        /// <param name="type">- The event type.</param>
        /// <param name="listener">- The event listener.</param>
        /// <version>DragonBones 3.0</version>
        /// <language>en_US</language>
        void RemoveEventListener(string type, ListenerDelegate<T> listener);

        /// <summary>
        /// - Dispatches an event via the dispatcher.
        /// </summary>
        /// <param name="type">- The event type.</param>
        /// <param name="eventObject">- The event object.</param>
        /// <version>DragonBones 3.0</version>
        /// <language>en_US</language>
        void DispatchEvent(string type, T eventObject);
    }
}
