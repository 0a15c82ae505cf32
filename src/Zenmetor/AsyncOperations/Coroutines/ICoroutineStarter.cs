using System.Collections;

namespace Zenmetor.AsyncOperations.Coroutines
{
    /// <summary>
    /// The contract for MonoBehaviours that can dispatch IEnumerators.
    /// </summary>
    public interface ICoroutineStarter
    {
        /// <summary>
        /// Starts the coroutine.
        /// </summary>
        /// <param name="enumerator">The enumerator.</param>
        object StartCoroutine(IEnumerator enumerator);
    }
}
