namespace Zenmetor.AsyncOperations
{
    /// <summary>
    ///   An IAsyncOperation that gives an OperationResult when it is finished.
    /// </summary>
    public interface IAsyncFunc<OperationResult> : IAsyncOperation
    {
        /// <summary>
        ///   Gets the result of the operation if it has completed.
        /// </summary>
        OperationResult result { get; }
    }
}
