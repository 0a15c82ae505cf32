/*
 * Shows one place a player can be obtained: either an owned state showing only the description, or
 * a location state with title, description and icon, plus a click callback that ClickAction runs
 * when set.
 */
using UnityEngine;

public class TradePlayerLocationItem : MonoBehaviour
{
    public GameObject alreadyOwnedGroup;
    public GameObject locationGroup;

    public LocalizedLabelProxy ownedLabelProxy;

    public LocalizedLabelProxy titleLabelProxy;
    public LocalizedLabelProxy descriptionLabelProxy;
    public UISprite iconSprite;

    public Transform HelpItemLocation;

    /// <summary>
    /// Replaced on each Set; when null, ClickAction does nothing.
    /// </summary>
    private System.Action m_OnClick;

    public void Set(bool owned, string title, string description, string sprite, System.Action onClick)
    {
        m_OnClick = onClick;

        // The owned and location groups are toggled oppositely, yet both groups' labels are
        // written regardless of which is visible.
        ScreenUtil.SafeSetActive(alreadyOwnedGroup, owned);

        ScreenUtil.SafeSetText(ownedLabelProxy, description);

        ScreenUtil.SafeSetActive(locationGroup, !owned);
        ScreenUtil.SafeSetText(titleLabelProxy, title);
        ScreenUtil.SafeSetText(descriptionLabelProxy, description);

        if (iconSprite != null)
        {
            iconSprite.spriteName = sprite;
        }
    }

    public void ClickAction()
    {
        if (m_OnClick != null)
        {
            m_OnClick();
        }
    }
}
