using UnityEngine;

/// <summary>
/// Null-safe helpers for menu widgets that an item may leave unassigned.
/// </summary>
public static class ScreenUtil
{
    public static void SafeSetActive(GameObject target, bool active)
    {
        if (target != null)
        {
            target.SetActive(active);
        }
    }

    public static void SafeSetText(LocalizedLabelProxy proxy, string text)
    {
        if (proxy != null)
        {
            proxy.text = text;
        }
    }
}
