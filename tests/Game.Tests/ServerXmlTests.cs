/*
 * Checks how club server messages convert to and from XML: a response parsed from the XML the
 * server sends, how a missing or failing status is read, and a request written by ToXml and parsed
 * back by FromXml. Each test builds its own XML or request, converts it and checks fields, so the
 * tests share no state.
 */
using System.Collections.Generic;
using GameServer;
using Xunit;

public class ServerXmlTests
{
    [Fact]
    public void ResponseAsTheServerSendsItIsRead()
    {
        string xml =
            "<GetClubResponse>" +
            "<ResponseStatus>NO_ERROR</ResponseStatus>" +
            "<Club><ClubId>c1</ClubId><DisplayName>Sluggers</DisplayName><NumberOfUsers>2</NumberOfUsers><CreatedAt>1700000000</CreatedAt></Club>" +
            "<ClubMembers>" +
            "<ClubMember><ClubId>c1</ClubId><UserId>u1</UserId><NickName>Ace</NickName><Role>OWNER</Role></ClubMember>" +
            "<ClubMember><ClubId>c1</ClubId><UserId>u2</UserId><NickName>Lefty</NickName><Role>MEMBER</Role></ClubMember>" +
            "</ClubMembers>" +
            "</GetClubResponse>";

        GetClubResponse response = GetClubResponse.FromXml(xml);

        Assert.Equal(ResponseStatus.NO_ERROR, response.ResponseStatus);
        Assert.Equal("Sluggers", response.Club.DisplayName);
        Assert.Equal(2, response.Club.NumberOfUsers);
        Assert.Equal(1700000000L, response.Club.CreatedAt);
        // Members come back in the order of their elements, Ace before Lefty.
        Assert.Equal(new[] { "Ace", "Lefty" }, response.ClubMembers.ConvertAll(m => m.NickName));
        Assert.Equal("OWNER", response.ClubMembers[0].Role);
    }

    [Fact]
    public void StatusLeftOutReadsAsNetworkErrorAndFailuresReadByTheirText()
    {
        // An empty response element with no ResponseStatus reads as NETWORK_ERROR.
        Assert.Equal(ResponseStatus.NETWORK_ERROR, GetClubResponse.FromXml("<GetClubResponse />").ResponseStatus);
        // A failure status is read by matching its text to the enum member of the same name.
        Assert.Equal(ResponseStatus.CLUB_FULL,
            JoinClubResponse.FromXml("<JoinClubResponse><ResponseStatus>CLUB_FULL</ResponseStatus></JoinClubResponse>").ResponseStatus);
    }

    [Fact]
    public void RequestIsWrittenAndReadBack()
    {
        ClubSearchRequest request = new ClubSearchRequest
        {
            SessionId = "s1",
            ClubName = "C:ClubName=Slug",
            Limit = 20,
            AttributeNames = new List<string> { "Motto", "Logo" }
        };

        string xml = request.ToXml();
        ClubSearchRequest back = ClubSearchRequest.FromXml(xml);

        Assert.StartsWith("<ClubSearchRequest>", xml);
        Assert.Equal("s1", back.SessionId);
        Assert.Equal("C:ClubName=Slug", back.ClubName);
        Assert.Equal(20L, back.Limit);
        Assert.Equal(new[] { "Motto", "Logo" }, back.AttributeNames);
        // Cursor is never set, so it reads back as null.
        Assert.Null(back.Cursor);
    }
}
