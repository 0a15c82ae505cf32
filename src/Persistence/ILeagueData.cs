using System;

namespace Persistence
{
    /// <summary>
    /// LeagueId and LeagueTypeId are separate strings. User XML is added per user ID.
    /// </summary>
    public interface ILeagueData
    {
        string LeagueId{ get; set;}

        string LeagueTypeId { get; set; }

        DateTime ExpirationDateTime { get; set; }

        bool LeagueStarted { get; set; }

        /// <summary>
        /// Given a users unique ID add their userDataXML
        /// </summary>
        /// <param name="userId">User Unique ID</param>
        /// <param name="userDataXML">User Data XML</param>
        void AddUserData(string userId, string userDataXML);
    }
}
