namespace Zenmetor.AsyncOperations
{
    /// <summary>
    ///   An IAsyncOperation that has an OperationResult.
    /// </summary>
    public interface IAsyncFunc<OperationProgress, OperationResult> : IAsyncOperation
    {
        /// <summary>
        ///   Gets the progress of the operation if it has started.
        /// </summary>
        OperationProgress progress { get; }

        /// <summary>
        ///   Gets the result of the operation if it has completed.
        /// </summary>
        OperationResult result { get; }
    }
}
