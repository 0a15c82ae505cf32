/*
 * Fills AppManager.Instance from text assets under Resources as a coroutine, parsing the
 * configuration, the players and the daily challenges a frame apart and then the three word lists
 * together. Each read goes through ReadText, so a missing asset throws FileNotFoundException and
 * stops Load there, with the parts already assigned kept.
 */
using System.Collections;
using System.IO;

using UnityEngine;

using GameEvents;

/// <summary>
/// Loads the data that ships with the game (Resources/Config) into AppManager: the configuration,
/// the players, the daily challenges and the word lists.
/// </summary>
public class LoadConfigs : MonoBehaviour
{
    /// <summary>
    /// Paths are relative to a Resources folder and have no extension, as Resources.Load expects.
    /// </summary>
    private const string ConfigurationPath = "Config/Configuration";
    private const string PlayersPath = "Config/Players";
    private const string DailyChallengesPath = "Config/DailyChallenges";
    private const string BadWordsPath = "Config/BadWords";
    private const string NicknameFirstWordsPath = "Config/NicknameFirstWords";
    private const string NicknameSecondWordsPath = "Config/NicknameSecondWords";

    /// <summary>
    /// Fills AppManager.Instance, one file a frame.
    /// </summary>
    public IEnumerator Load()
    {
        AppManager app = AppManager.Instance;

        app.Configuration = Configuration.FromXML(ReadText(ConfigurationPath));
        // Yielding null resumes on the next frame, so each parse gets a frame of its own.
        yield return null;

        app.PlayerDataList = PlayerDataList.FromXML(ReadText(PlayersPath));
        yield return null;

        app.DailyChallengeList = DailyChallengeList.FromXML(ReadText(DailyChallengesPath));
        yield return null;

        app.BadWords = ReadWords(BadWordsPath);
        app.NicknameFirstWords = ReadWords(NicknameFirstWordsPath);
        app.NicknameSecondWords = ReadWords(NicknameSecondWordsPath);
    }

    static string[] ReadWords(string path)
    {
        string[] words = WordList.FromXML(ReadText(path)).Words;
        // A list with no words gives an empty array rather than null.
        return words ?? new string[0];
    }

    static string ReadText(string path)
    {
        TextAsset asset = Resources.Load<TextAsset>(path);
        if (asset == null)
        {
            throw new FileNotFoundException("Missing data file Resources/" + path);
        }
        return asset.text;
    }
}
