using System;

namespace BrideLor.Interfaces
{
    /// <summary>
    /// Observable data handler.
    /// </summary>
    /// <typeparam name="T">The type of data handled.</typeparam>
    public interface IObservableDataHandler<T>
    {
        /// <summary>
        /// Initialize with data.
        /// </summary>
        /// <param name="data">The data to initialize with.</param>
        void Initialize(T data);

        /// <summary>
        /// Handle the exception.
        /// </summary>
        /// <param name="exc">The exception obtained from handling the data.</param>
        void HandleError(Exception exc);
    }
}
