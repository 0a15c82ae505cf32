using System.Collections.Generic;
using ClubFramework;

namespace GameServer
{
    /// <summary>
    /// The club rules, set from the configuration by AppManager.InitClubs.
    /// </summary>
    public partial class Club
    {
        /// <summary>
        /// The progression (division) rank a user must reach to use clubs.
        /// </summary>
        public static int MinProgressionRankToAccessClubs { get; set; }

        public static int OverallMemberLimit { get; set; }

        /// <summary>
        /// The role a user gets on joining a club.
        /// </summary>
        public static MemberRole DefaultJoinMemberRole { get; set; }

        /// <summary>
        /// Names of the actions each role may take.
        /// </summary>
        public static List<string> GMActions { get; set; }

        public static List<string> AssistantGMActions { get; set; }

        public static List<string> MemberActions { get; set; }
    }
}
