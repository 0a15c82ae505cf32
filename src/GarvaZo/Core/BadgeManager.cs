using UnityEngine;

namespace GarvaZo.Core
{
    /// <summary>
    /// The badge of a competition tab: on while the active event is of the tab's type and the
    /// user has not viewed it from the compete menu yet (CompeteHeader records the viewing).
    /// </summary>
    public class BadgeManager : MonoBehaviour
    {
        public EventConfig.EventType EventType;
        public BadgeItem Badge;

        public void RefreshBadge()
        {
            int count = 0;
            EventDefinition activeEvent = AppManager.Instance.Configuration.EventsList.GetActiveEvent();
            if (activeEvent != null && activeEvent.IsType(EventType) && activeEvent.GetEventID() != AppManager.Instance.UserData.MiscUserData.LastViewedClubEventIDCompeteMenuBadge)
            {
                count = 1;
            }

            if (Badge != null)
            {
                Badge.Set(count);
            }
        }
    }
}
