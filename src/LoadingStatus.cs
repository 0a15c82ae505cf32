/*
 * Pushes a loading-status string onto an optional label, doing nothing when no label is assigned.
 */
using UnityEngine;

public class LoadingStatus : MonoBehaviour
{
    public LocalizedLabelProxy LoadingStatusLabelProxy;

    public void Set(string text)
    {
        if (LoadingStatusLabelProxy != null)
        {
            LoadingStatusLabelProxy.text = text;
        }
    }
}
