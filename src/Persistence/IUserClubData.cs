using System.Collections.Generic;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// Implements IServerObject of User, not Club. Club invites arrive separately as a list of
    /// Club. Member role and data are returned as strings.
    /// </summary>
    public interface IUserClubData : IServerObject<User>
    {
        /// <summary>
        /// Parses the club invites.
        /// </summary>
        /// <param name="clubs">List of clubs from the server</param>
        void FromServerClubInvites(List<Club> clubs);

        /// <summary>
        /// Gets all of the current users relevant member data.
        /// </summary>
        /// <returns>The memberData of the current user</returns>
        string GetMemberAttributeData();

        /// <summary>
        /// Gets the member role of the current user.
        /// </summary>
        /// <returns>The member role.</returns>
        string GetMemberRole();
    }
}
