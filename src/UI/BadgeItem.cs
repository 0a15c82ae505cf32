using UnityEngine;

/// <summary>
/// A count badge: shown with its number while the count is above zero, hidden otherwise.
/// </summary>
public class BadgeItem : MonoBehaviour
{
    public GameObject BadgeRoot;
    public LocalizedLabelProxy CountLabelProxy;

    public int Count { get; private set; }

    public void Set(int count)
    {
        Count = count;
        ScreenUtil.SafeSetActive(BadgeRoot, count > 0);
        if (count > 0)
        {
            ScreenUtil.SafeSetText(CountLabelProxy, count.ToString());
        }
    }
}
