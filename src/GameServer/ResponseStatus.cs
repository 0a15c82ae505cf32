using System.Xml.Serialization;

namespace GameServer
{
    /// <summary>
    /// XmlSerializer reads and writes each member's XmlEnum text, so changing that string breaks
    /// parsing of server responses while renaming the member alone does not. There are no explicit
    /// values, so inserting a member renumbers the ones after it.
    /// </summary>
    public enum ResponseStatus
    {
        /// <summary>
        /// As the first member this is value 0, so an unassigned status reads as NETWORK_ERROR, not
        /// success.
        /// </summary>
        [XmlEnum("NETWORK_ERROR")]  NETWORK_ERROR, // Network Error
        [XmlEnum("SERVER_EXCEPTION")]  SERVER_EXCEPTION, // Internal server exception
        [XmlEnum("NO_ERROR")]  NO_ERROR, // No error.  This means success.
        [XmlEnum("UNKNOWN_ERROR")]  UNKNOWN_ERROR, // Error from which the server can’t recover.
        [XmlEnum("SERVER_ERROR")]  SERVER_ERROR, // Some kind of server error, other than one listed below
        [XmlEnum("NOT_FOUND")]  NOT_FOUND, // Not Found (404)
        [XmlEnum("UNAUTHORIZED")]  UNAUTHORIZED, // Missing/Bad UDID and/or SecretKey or CID and/or password
        [XmlEnum("ACCOUNT_ALREADY_EXISTS")]  ACCOUNT_ALREADY_EXISTS, // Account with this CID already exists
        [XmlEnum("INVALID_USERNAME_OR_PASSWORD")]  INVALID_USERNAME_OR_PASSWORD, // Invalid Username or password during account creation
        [XmlEnum("INVALID_PASSWORD")]  INVALID_PASSWORD, // Invalid password during account creation
        [XmlEnum("DUPLICATE_NICKNAME")]  DUPLICATE_NICKNAME, // Nickname is already being used
        [XmlEnum("INSUFFICIENT_FUNDS")]  INSUFFICIENT_FUNDS, // Insufficient currency available to spend
        /// <summary>
        /// This counts as a submitted turn even though it is not NO_ERROR.
        /// </summary>
        [XmlEnum("FAILED_PUSH_NOTIFICATION")]  FAILED_PUSH_NOTIFICATION, // Push Notification failed, but the turn was submitted successfully anyway
        [XmlEnum("NOT_MODIFIED")]  NOT_MODIFIED, // Mock Data for the game has not been modified since requested date
        [XmlEnum("NOT_YOUR_TURN")]  NOT_YOUR_TURN, // It is not your turn
        [XmlEnum("CORRUPTED")]  CORRUPTED,//	Game is corrupted and unplayable. (invaild hash string or any other reason)
        [XmlEnum("GAME_EXPIRED")]  GAME_EXPIRED, // Similar as corrupted
        [XmlEnum("ALREADY_IN_CLUB")] ALREADY_IN_CLUB, // Already in a club, client needs to update categories on club domain function
        [XmlEnum("NAME_IS_NOT_UNIQUE")] NAME_IS_NOT_UNIQUE, // Club name is not unique
        [XmlEnum("WELCOME_PACK_ALREADY_CLAIMED")] WELCOME_PACK_ALREADY_CLAIMED, // Club invite welcome pack has already been claimed
        [XmlEnum("MAX_INVITE")] MAX_INVITE, // User has reached max number of club invites
        [XmlEnum("NO_CLUB_INVITE")] NO_CLUB_INVITE, // No club invite matching the provided user
        [XmlEnum("CLUB_FULL")] CLUB_FULL, // Club is full
        [XmlEnum("INVALID_DATA")] INVALID_DATA, // Invalid Data
        [XmlEnum("CLUB_NOT_FOUND")] CLUB_NOT_FOUND // Club doesn't exist
    }
}
