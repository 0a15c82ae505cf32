/*
 * Fills a trade screen's player card from PlayerData: the name with a position abbreviation, four
 * localized rating title and value pairs that differ for batters and other players, a star rating,
 * a special icon and the player photo. The photo loads asynchronously: OnEnable starts
 * UpdateImage, which hides the photo, frees the old texture and runs ImageLoader.LoadPlayerImage
 * with ImageLoadCallback. The callback keeps a texture only if its image name still matches the
 * current player, and loadedImageName records what is shown so an unchanged player is not
 * reloaded. OnDestroy frees the last loaded texture.
 */
using UnityEngine;
using System.Collections;

public class TradePlayerInfoItem : MonoBehaviour
{
    public LocalizedLabelProxy playerNameLabelProxy;
    public LocalizedLabelProxy rating1TitleLabelProxy;
    public LocalizedLabelProxy rating1LabelProxy;
    public LocalizedLabelProxy rating2TitleLabelProxy;
    public LocalizedLabelProxy rating2LabelProxy;
    public LocalizedLabelProxy rating3TitleLabelProxy;
    public LocalizedLabelProxy rating3LabelProxy;
    public LocalizedLabelProxy rating4TitleLabelProxy;
    public LocalizedLabelProxy rating4LabelProxy;

    public GameObject specialIconRoot;
    public UISprite specialIconSprite;

    public UITexture playerPhoto;
    /// <summary>
    /// Texture owned by this component; it is destroyed whenever a new image replaces it and when
    /// the item is destroyed.
    /// </summary>
    private Texture2D loadedTexture;
    /// <summary>
    /// Name of the image currently displayed; empty or null forces UpdateImage to load again.
    /// </summary>
    private string loadedImageName = string.Empty;

    public StarRating starRatingItem;
    private PlayerData m_playerData;
    /// <summary>
    /// True while a load coroutine is running, so a newer UpdateImage can stop it before starting
    /// its own load.
    /// </summary>
    private bool updateImageCoroutineRunning = false;

    public void Set(PlayerData playerData)
    {
        m_playerData = playerData;

        // The localized format receives the upper-cased first and last names and the position
        // abbreviation as its three arguments.
        ScreenUtil.SafeSetText(
            playerNameLabelProxy,
            string.Format(
                Zenmetor.Localization.Strings.GetString("{0} {1} ({2})"),
                playerData.Firstname.ToUpper(),
                playerData.Lastname.ToUpper(),
                PlayerPositions.Abbr(playerData.PlayerPosition)));

        if (playerData.IsBatter())
        {
            ScreenUtil.SafeSetText(
                this.rating1TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("BAT"));
            // Only the first character of the Handedness value's name is shown.
            ScreenUtil.SafeSetText(
                this.rating1LabelProxy,
                playerData.Handedness.ToString().Substring(0, 1));
            ScreenUtil.SafeSetText(
                this.rating2TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("HIT"));
            ScreenUtil.SafeSetText(
                this.rating2LabelProxy,
                playerData.HittingRating.ToString());
            ScreenUtil.SafeSetText(
                this.rating3TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("PWR"));
            ScreenUtil.SafeSetText(
                this.rating3LabelProxy,
                playerData.PowerRating.ToString());
            ScreenUtil.SafeSetText(
                this.rating4TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("SPD"));
            ScreenUtil.SafeSetText(
                this.rating4LabelProxy,
                playerData.SpeedRating.ToString());
        }
        else
        {
            // Players who are not batters show throwing hand, then arm, control and stuff ratings
            // in the same four slots.
            ScreenUtil.SafeSetText(
                this.rating1TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("THR"));
            ScreenUtil.SafeSetText(
                this.rating1LabelProxy,
                playerData.Handedness.ToString().Substring(0, 1));
            ScreenUtil.SafeSetText(
                this.rating2TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("ARM"));
            ScreenUtil.SafeSetText(
                this.rating2LabelProxy,
                playerData.ArmRating.ToString());
            ScreenUtil.SafeSetText(
                this.rating3TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("CTL"));
            ScreenUtil.SafeSetText(
                this.rating3LabelProxy,
                playerData.ControlRating.ToString());
            ScreenUtil.SafeSetText(
                this.rating4TitleLabelProxy,
                Zenmetor.Localization.Strings.GetString("STF"));
            ScreenUtil.SafeSetText(
                this.rating4LabelProxy,
                playerData.StuffRating.ToString());
        }

        starRatingItem.Set(playerData.OverallRating);

        // The icon root is visible when the player is either prime or legend.
        ScreenUtil.SafeSetActive(specialIconRoot, playerData.PrimePlayer || playerData.LegendPlayer);

        if(specialIconSprite != null)
        {
            // If both flags are set the prime icon wins; with neither, the sprite name is cleared
            // while the root is hidden.
            var spriteName = playerData.PrimePlayer ? "PrimePlayerIcon"
                : playerData.LegendPlayer ? "LegendsPlayerIcon"
                : string.Empty;

            specialIconSprite.spriteName = spriteName;
        }

        // Unity calls OnEnable only on activation, so calling it here refreshes the photo when Set
        // runs on an item already shown; inactive items load when next enabled.
        if(gameObject.activeInHierarchy)
        {
            OnEnable();
        }
            
    }

    private void OnEnable()
    {
        // Each call starts a fresh UpdateImage coroutine.
        StartCoroutine(UpdateImage());
    }

    // Cleanup any image
    private void OnDestroy()
    {
        if(loadedTexture != null)
        {
            Destroy(loadedTexture);
        }
    }

    private IEnumerator UpdateImage()
    {
        if((m_playerData != null) && (playerPhoto != null))
        {
            // Skips the reload when this player's image is already the one displayed.
            if(string.IsNullOrEmpty(loadedImageName) || loadedImageName.Equals(m_playerData.ImageName()) == false)
            {
                // The photo is hidden and one frame passes before its texture is cleared and the
                // old one destroyed.
                playerPhoto.gameObject.SetActive(false);

                yield return null;

                playerPhoto.mainTexture = null;

                if(loadedTexture != null)
                {
                    Destroy(loadedTexture);
                    // Clearing the name ensures the next comparison treats the image as not
                    // loaded.
                    loadedImageName = null;
                }

                if(updateImageCoroutineRunning)
                {
                    // An earlier load still in flight is halted with StopAllCoroutines, which
                    // stops every coroutine this behaviour started.
                    StopAllCoroutines();
                }

                updateImageCoroutineRunning = true;
                // Waits for the loader to finish; ImageLoadCallback is invoked with the texture
                // and its image name.
                yield return StartCoroutine(ImageLoader.LoadPlayerImage(m_playerData, ImageLoadCallback));
                updateImageCoroutineRunning = false;
            }
        }
    }

    private void ImageLoadCallback(Texture2D texture, string imageName)
    {
        // Any previously held texture is freed before the new result is considered.
        if(loadedTexture != null)
        {
            Destroy(loadedTexture);
            loadedImageName = null;
        }

        // Results whose image name no longer matches the current player come from an earlier Set
        // call and are discarded.
        if((playerPhoto != null) && (imageName.Equals(m_playerData.ImageName())))
        {
            // A null texture leaves the photo hidden.
            if(texture != null)
            {
                loadedTexture = texture;

                playerPhoto.mainTexture = texture;
                playerPhoto.gameObject.SetActive(true);

                loadedImageName = m_playerData.ImageName();
            }
        }
        else
        {
            // The mismatched texture would otherwise be kept by nothing, so it is destroyed here.
            Destroy(texture);
        }
    }
}
