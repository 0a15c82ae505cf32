using UnityEngine;

/// <summary>
/// A notification that NotificationsManager queues: brought in when it reaches the head of the
/// queue, finished once it has been on screen for Duration seconds.
/// </summary>
public class UINotification : MonoBehaviour
{
    public float Duration = 3f;

    private float broughtInTime = -1f;

    public bool IsBroughtIn
    {
        get { return broughtInTime >= 0f; }
    }

    public void BringIn()
    {
        broughtInTime = Time.time;
        gameObject.SetActive(true);
    }

    public bool IsFinished()
    {
        return IsBroughtIn && Time.time - broughtInTime >= Duration;
    }
}
