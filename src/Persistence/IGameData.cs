using System.Collections.Generic;
using System;

namespace Persistence
{
    /// <summary>
    /// ToAttributes and FromAttributes match IServerAttribute by name, but this does not implement
    /// it, and FromAttributes returns void rather than bool. ToAttributes drops names with no data,
    /// so the result can be smaller than the list and callers must check keys. GetValidNextTurnID
    /// may set the next turn ID, so unlike NextTurnUserID it can change the data.
    /// </summary>
    public interface IGameData
    {
        /// <summary>
        /// Unique ID for each game within all games on GameServer
        /// </summary>
        string ID{ get; set;}

        /// <summary>
        /// Returns a Dictionary of key,value pairs matched with the attributeNames that were passed in.
        /// If it no key is found in the data, then it is excluded from the resulting Dictionary.  
        /// </summary>
        /// <param name="attributeNames">A List of strings to pull from this CurrentGame</param>
        /// <returns>A Dictionary of key value pairs.  It may not include all the requested attributes.</returns>
        Dictionary<string,string> ToAttributes(List<string> attributeNames);

        /// <summary>
        /// Takes a Dictionary of key,values to populate it's own data with.
        /// </summary>
        /// <param name="gameAttributes">A Dictionary of key value pairs.</param>
        void FromAttributes(Dictionary<string,string> gameAttributes);

        /// <summary>
        /// Returns the meta data in XML format.
        /// </summary>
        /// <returns>The meta data in XML format.</returns>
        string ToMetaDataXML();

        /// <summary>
        /// Returns the nextTurnUserID in the data.
        /// </summary>
        /// <returns>The userID of the User whose turn it will be next. </returns>
        string NextTurnUserID();

        /// <summary>
        /// Returns a valid usage userID in the data. Set the next turnid if not exisit.
        /// </summary>
        /// <returns>A valid userID.</returns>
        string GetValidNextTurnID();

        /// <summary>
        /// The updateddate of this game on GameServer.
        /// </summary>
        /// <returns>The updated date.</returns>
        DateTime UpdatedAt{ get; set;}

        /// <summary>
        /// The creation date of this game on GameServer.
        /// </summary>
        /// <returns>The creation date.</returns>
        DateTime CreatedAt{ get; set;}
    }
}
