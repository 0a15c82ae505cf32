using UnityEngine;

/// <summary>
/// A count badge: shown with its number while the count is above zero, hidden otherwise.
/// </summary>
public class BadgeItem : MonoBehaviour
{
    public LocalizedLabelProxy CountLabelProxy;

    public void Set(int count)
    {
        gameObject.SetActive(count > 0);
        if (count > 0)
        {
            ScreenUtil.SafeSetText(CountLabelProxy, count.ToString());
        }
    }
}
