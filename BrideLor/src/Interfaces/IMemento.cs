namespace BrideLor.Interfaces
{
    /// <summary>
    /// The memento pattern abstraction to store a snapshot of an object.
    /// </summary>
    /// <typeparam name="T">The type of object to be snapshotted.</typeparam>
    public interface IMemento<T>
    {
        /// <summary>
        /// Get the last state or snapshot of an object.
        /// </summary>
        /// <returns>The last state.</returns>
        T GetState();

        /// <summary>
        /// Set the state on the object.
        /// </summary>
        /// <param name="state">State to be applied.</param>
        void SetState(T state);
    }
}
