/*
 * Writes a TimeSpan into day, hour, minute and second labels; any label left unassigned is
 * skipped. Days are written without padding, and the other parts are written as two digits.
 */
using System;
using UnityEngine;

public class TimeLeftItem : MonoBehaviour
{
    public LocalizedLabelProxy DaysLabelProxy;
    public LocalizedLabelProxy HoursLabelProxy;
    public LocalizedLabelProxy MinsLabelProxy;
    public LocalizedLabelProxy SecsLabelProxy;
    public GameObject DaysRoot;
    /// <summary>
    /// When false, the days root is hidden for spans shorter than one whole day.
    /// </summary>
    public bool alwaysShowDaysLabel = true;

    public void Set(TimeSpan time)
    {
        if (DaysLabelProxy != null && DaysRoot != null)
        {
            // Uses TimeSpan components, so 1 day 3 h 5 m 9 s shows "1", "03", "05", "09".
            DaysLabelProxy.text = time.Days.ToString();
            if (alwaysShowDaysLabel)
            {
                ScreenUtil.SafeSetActive(DaysRoot, true);
            }
            else if (time.Days > 0)
            {
                ScreenUtil.SafeSetActive(DaysRoot, true);
            }
            else
            {
                ScreenUtil.SafeSetActive(DaysRoot, false);
            }
        }
 
        if (HoursLabelProxy != null)
        {
            HoursLabelProxy.text = time.Hours.ToString("00");
        }
        if (MinsLabelProxy != null)
        {
            MinsLabelProxy.text = time.Minutes.ToString("00");
        }
        if (SecsLabelProxy != null)
        {
            SecsLabelProxy.text = time.Seconds.ToString("00");
        }
    }
}
