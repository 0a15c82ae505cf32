using System.Collections.Generic;
using GameServer;

namespace Persistence
{
    /// <summary>
    /// Implements IServerObject of Club and IServerAttribute, so it supplies ToServer, FromServer,
    /// ToAttributes and FromAttributes. FromServerMembers defaults mockData to false, so pass true
    /// only for mock members.
    /// </summary>
    public interface IClubData : IServerObject<Club>, IServerAttribute
    {
        /// <summary>
        /// Populate a Club with the updated user members
        /// </summary>
        /// <param name="memberAttributes">List of ClubMember from the server</param>
        void FromServerMembers(List<ClubMember> memberAttributes, bool mockData = false);

        /// <summary>
        /// Get the users event reward status from the server
        /// </summary>
        /// <param name="collectableItems">List of all the rewards that the user has collected</param>
        void FromServerEventsRewards(List<CollectibleItem> collectableItems);

        /// <summary>
        /// Parses the inventory items received from the server
        /// </summary>
        /// <param name="inventoryItems">List of Inventory items from the server</param>
        void FromInventoryItems(List<InventoryItem> inventoryItems);
    }
}
