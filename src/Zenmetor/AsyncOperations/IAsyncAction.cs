namespace Zenmetor.AsyncOperations
{
    /// <summary>
    ///   An IAsyncOperation from which an OperationProgress can be gathered when the operation has started.
    /// </summary>
    public interface IAsyncAction<OperationProgress> : IAsyncOperation
    {
        /// <summary>
        ///   Gets the progress of the operation if it has started.
        /// </summary>
        OperationProgress progress { get; }
    }
}
