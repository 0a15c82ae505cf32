using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Loads player photos. The receiver owns the texture it is given and destroys it when done.
/// </summary>
public static class ImageLoader
{
    /// <summary>
    /// Resources folder of the photos, each named by PlayerData.ImageName.
    /// </summary>
    private const string PlayerPhotosPath = "PlayerPhotos/";

    /// <summary>
    /// Calls back with the photo and the image name it was loaded for; with no callback (a
    /// preload) the texture is let go at once.
    /// </summary>
    public static IEnumerator LoadPlayerImage(PlayerData playerData, Action<Texture2D, string> callback)
    {
        if (playerData == null)
        {
            yield break;
        }

        string imageName = playerData.ImageName();
        Texture2D texture = Resources.Load<Texture2D>(PlayerPhotosPath + imageName);

        if (callback != null)
        {
            callback(texture, imageName);
        }
        else if (texture != null)
        {
            UnityEngine.Object.Destroy(texture);
        }
    }
}
