using UnityEngine;

/// <summary>
/// A notification that NotificationsManager queues: brought in when it reaches the head of the
/// queue, finished once it has been on screen for Duration seconds.
/// </summary>
public class UINotification : MonoBehaviour
{
    private const float Duration = 3f;

    private float broughtInTime = -1f;

    public void BringIn()
    {
        broughtInTime = Time.time;
        gameObject.SetActive(true);
    }

    public bool IsFinished()
    {
        return broughtInTime >= 0f && Time.time - broughtInTime >= Duration;
    }
}
