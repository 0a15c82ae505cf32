/*
 * Checks game data without a server: reward draws from the shipped payoff tables after
 * GameSetup.StartWithData, checkmark counts when two teams are compared, and UserData written to
 * attributes and read back. The reward test seeds Random so that its draws repeat.
 */
using System.Collections.Generic;
using Xunit;

public class DataTests
{
    [Fact]
    public void RewardComesFromThePayoffTableOfTheShippedConfiguration()
    {
        AppManager app = GameSetup.StartWithData();
        UnityEngine.Random.InitState(7);
        HashSet<string> seen = new HashSet<string>();

        // 200 seeded draws gather every distinct type and quantity; both outcomes must appear, and
        // nothing else.
        for (int draw = 0; draw < 200; draw++)
        {
            int quantity;
            string id;
            // Table 4 pays nothing (60) or low soft currency (40, amount 25).
            RewardType type = app.RewardsManager.GetRewardFromRewardPayoffTable(4, out quantity, out id);
            seen.Add(type + ":" + quantity);
        }

        Assert.Equal(new HashSet<string> { "Nothing:0", "SoftCurrency:25" }, seen);
        int unknownQuantity;
        string unknownId;
        // A mapping with no table gives Nothing.
        Assert.Equal(RewardType.Nothing, app.RewardsManager.GetRewardFromRewardPayoffTable(999, out unknownQuantity, out unknownId));
    }

    [Fact]
    public void TeamComparisonCountsCheckmarksAndCapsEachCategory()
    {
        GameSetup.StartWithData();
        TeamData strong = Team("7", "9");
        TeamData weak = Team("2", "3");
        TeamData nobody = new TeamData { RosterData = new RosterData() };

        int batting = strong.HowManyBattingCheckmarksInComparison(weak);

        Assert.True(batting > 0);
        // Swapping the sides negates the count.
        Assert.Equal(-batting, weak.HowManyBattingCheckmarksInComparison(strong));
        Assert.True(strong.HowManyPowerCheckmarksInComparison(weak) > 0);
        // Against an empty roster the difference is still capped per category.
        Assert.True(strong.HowManyBattingCheckmarksInComparison(nobody) <= TeamData.iMaxCheckmarksDiffPerComparisonCategory);
    }

    /// <summary>
    /// Builds a roster whose catcher gets firstId and whose other positions, from Catcher to
    /// DesignatedHitter in enum order, get restId.
    /// </summary>
    static TeamData Team(string firstId, string restId)
    {
        RosterData roster = new RosterData();
        for (ERosterPositionType position = ERosterPositionType.Catcher; position <= ERosterPositionType.DesignatedHitter; position++)
        {
            roster.SetID(position, position == ERosterPositionType.Catcher ? firstId : restId);
        }
        return new TeamData { RosterData = roster };
    }

    [Fact]
    public void UserAttributesWrittenAreReadBack()
    {
        UserData user = new UserData { ID = "u1", Name = "Ace" };
        user.SetCurrency("SOFT", 500);
        user.AddCurrency("HARD", 12);
        user.UserProgressionData.DivisionRank = 2;
        user.MiscUserData.OverallLogins = 3;
        List<string> names = new List<string> { "UserProgressionData", "MiscUserData", "NoSuchPart" };

        Dictionary<string, string> attributes = user.ToAttributes(names);
        UserData back = new UserData();

        // The unknown part name is skipped, and the keys keep the requested order.
        Assert.Equal(new[] { "UserProgressionData", "MiscUserData" }, attributes.Keys);
        Assert.True(back.FromAttributes(attributes));
        Assert.Equal(2, back.UserProgressionData.DivisionRank);
        Assert.Equal(3, back.MiscUserData.OverallLogins);
        // The currency checks read the original user: SetCurrency gives 500, and AddCurrency of 12
        // starts from nothing.
        Assert.Equal(500, user.SoftCurrency);
        Assert.Equal(12, user.HardCurrency);
        // Malformed XML makes FromAttributes return false.
        Assert.False(back.FromAttributes(new Dictionary<string, string> { { "MiscUserData", "<not xml" } }));
    }
}
