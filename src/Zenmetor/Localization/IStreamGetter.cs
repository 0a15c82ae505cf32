using System.IO;

namespace Zenmetor.Localization
{
    /// <summary>
    /// Interface for getting a stream for a file name.
    /// </summary>
    public interface IStreamGetter
    {
        /// <summary>
        /// This maps a file name to a Stream. The lookup rule belongs to implementations.
        /// </summary>
        Stream GetStream(string name);
    }
}
