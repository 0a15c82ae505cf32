/*
 * Queues UI notification popups and shows them one at a time from a single scene-wide instance.
 * The two Show methods instantiate a prefab, initialise its TieredSpenderNotification component
 * with money and tier or stadium values, then hand its UINotification to ShowPopup, which parents
 * it under this object and enqueues it. Each frame, Update destroys the queue head once it reports
 * finished and brings in the next one, so while notificationActive is true the head is the popup
 * on screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class NotificationsManager : MonoBehaviour
{
    public static NotificationsManager Instance;

    public GameObject TieredSpenderNotificationPrefab;
    public GameObject StadiumUpdatePrefab;
    private bool notificationActive = false;
    private Queue<UINotification> notificationsQueue = new Queue<UINotification>();

    private void Awake()
    {
        // The first instance to wake becomes Instance; any later duplicate destroys its whole
        // GameObject immediately.
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public bool IsEmpty()
    {
        return notificationsQueue.Count == 0;
    }

    public UINotification GetActiveNotification()
    {
        // A queued popup only counts as active after Update has brought it in, so this returns
        // null between ShowPopup and the next frame.
        if (notificationActive && notificationsQueue.Count > 0)
        {
            return notificationsQueue.Peek();
        }

        return null;
    }

    private void Update()
    {
        // The finished head is removed before the second check runs, so the next popup is brought
        // in during the same frame rather than one frame later.
        if (notificationActive && notificationsQueue.Count > 0 && notificationsQueue.Peek().IsFinished())
        {
            Destroy(notificationsQueue.Peek().gameObject);
            notificationsQueue.Dequeue();
            notificationActive = false;
        }

        if (!notificationActive && notificationsQueue.Count > 0)
        {
            notificationsQueue.Peek().BringIn();
            notificationActive = true;
        }
    }

    public void ShowPopup(UINotification popup)
    {
        // Null popups are ignored; queued ones sit under this object at its local origin,
        // unrotated and at unit scale, until their turn.
        if (popup != null)
        {
            notificationsQueue.Enqueue(popup);
            popup.transform.parent = transform;
            popup.transform.localPosition = Vector3.zero;
            popup.transform.localRotation = Quaternion.identity;
            popup.transform.localScale = Vector3.one;
        }
    }

   public void ShowTieredSpenderNotification(int moneyPrev, int moneyNew, int tier)
   {
        GameObject popup = Instantiate(TieredSpenderNotificationPrefab);
        TieredSpenderNotification notification = popup.GetComponent<TieredSpenderNotification>();
        if (notification != null)
        {
            notification.Init(moneyPrev, moneyNew, tier, true);
        }
        UINotification uiNotification = popup.GetComponent<UINotification>();
        if (uiNotification != null)
        {
            ShowPopup(uiNotification);
        }
   }

    public void ShowStadiumUpdateNotification(MoneyTreeStadium stadium, int moneyPrev, int moneyNew, int level)
    {
        GameObject popup = Instantiate(StadiumUpdatePrefab);
        // The stadium prefab reuses the TieredSpenderNotification component but initialises it
        // through StadiumInit instead of Init.
        TieredSpenderNotification notification = popup.GetComponent<TieredSpenderNotification>();
        if (notification != null)
        {
            notification.StadiumInit(stadium, moneyPrev, moneyNew, level);
        }
        UINotification uiNotification = popup.GetComponent<UINotification>();
        if (uiNotification != null)
        {
            ShowPopup(uiNotification);
        }
    }
}
