/*
 * Colors a team helmet icon with a team's dark color and shows the team's initial in its light
 * color. Each public Set overload turns its source (uniform, league user data or game metadata)
 * into a name and two Color32 values, then passes them to DoSet.
 */
using UnityEngine;

public class TeamLogoItem : MonoBehaviour
{
    public UISprite HelmetBase;
    public UISprite HelmetBill;

    public LocalizedLabelProxy InitialLabelProxy;

    /// <summary>
    /// Last name written to the label, so repeated calls with the same name skip rewriting the
    /// text.
    /// </summary>
    private string cachedTeamName;

    public void Set(UniformData uniform, string teamName)
    {
        if (uniform == null || string.IsNullOrEmpty(teamName))
        {
            return;
        }

        DoSet(teamName, uniform.PrimaryLightColor32, uniform.PrimaryDarkColor32);
    }

    public void Set(LeagueUserData leagueUserData, string teamName)
    {
        // Returns without changing anything if either color string is empty, so the icon keeps its
        // previous colors.
        if(leagueUserData == null ||
            string.IsNullOrEmpty(teamName) ||
            string.IsNullOrEmpty(leagueUserData.PrimaryLightColor) ||
            string.IsNullOrEmpty(leagueUserData.PrimaryDarkColor))
        {
            return;
        }

        DoSet(teamName, UniformData.StringToColor(leagueUserData.PrimaryLightColor), UniformData.StringToColor(leagueUserData.PrimaryDarkColor));
    }

    private void DoSet( string teamName, Color32 lightColor, Color32 darkColor )
    {
        if (InitialLabelProxy != null)
        {
            // The light color is applied on every call, even when the name matches the cached one.
            InitialLabelProxy.color = lightColor;

            if (!string.IsNullOrEmpty(teamName))
            {
                if (!teamName.Equals(cachedTeamName))
                {
                    cachedTeamName = teamName;
                    // Keeps only the first character in upper case, for example "eagles" becomes
                    // "E".
                    InitialLabelProxy.text = teamName.Substring(0, 1).ToUpper();
                }
            }
            else
            {
                // The cached name is cleared, so setting the same name again restores its initial.
                cachedTeamName = null;
                InitialLabelProxy.text = string.Empty;
            }
        }

        // Both helmet sprites must be assigned, otherwise neither is recolored.
        if (HelmetBase != null && HelmetBill != null)
        {
            HelmetBase.color = darkColor;
            HelmetBill.color = darkColor;
        }
    }

    public void Set(bool opponentIsHome, GameMetaData gmd)
    {
        string primaryDarkColor;
        string primaryLightColor;

        if (opponentIsHome)
        {
            primaryDarkColor = gmd.HomeTeamPrimaryDarkColor;
            primaryLightColor = gmd.HomeTeamPrimaryLightColor;
        }
        else
        {
            primaryDarkColor = gmd.VisitingTeamPrimaryDarkColor;
            primaryLightColor = gmd.VisitingTeamPrimaryLightColor;
        }

        // Only null falls back to white light and black dark colors; an empty string is still
        // converted as it is.
        if (primaryLightColor == null)
        {
            primaryLightColor = "0xffffff";
        }

        if (primaryDarkColor == null)
        {
            primaryDarkColor = "0x000000";
        }

        // The same flag picks the name and the colors, so both always describe the same side.
        string teamName = opponentIsHome ? gmd.HomeTeamName : gmd.VisitingTeamName;
        DoSet(teamName, UniformData.StringToColor(primaryLightColor), UniformData.StringToColor(primaryDarkColor));
    }

    public void Set(LeagueUserData leagueUserData)
    {
        // This overload checks nothing before converting, unlike the LeagueUserData overload that
        // also takes a name.
        DoSet(leagueUserData.Name, UniformData.StringToColor(leagueUserData.PrimaryLightColor), UniformData.StringToColor(leagueUserData.PrimaryDarkColor));
    }
}
