using System.Xml.Serialization;

namespace Persistence
{
	/// <summary>
	/// ToServer and FromServer convert to and from the same type T.
	/// </summary>
	public interface IServerObject<T>
	{
		/// <summary>
		/// Converts this object to a corresponding type for use on the server.
		/// </summary>
        T ToServer();

        /// <summary>
		/// Take in the object type from Server and set defaults for this object.
		/// </summary>        
        void FromServer(T serverObject);
    }
} 
