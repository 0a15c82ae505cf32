/*
 * Shows or hides a swipe-down hint for the current menu, based on the user's help needs and on any
 * help popups on screen. TurnOn and SetMenuController each start a coroutine that waits
 * MenuControllerDelay seconds and one more frame, then checks the state as it is at that moment.
 * While the item is enabled and a menu is set, Update hides the hint as soon as an active help
 * popup exists. TurnOff only clears the flag and does not hide the root itself.
 */
using System.Collections;
using UnityEngine;

public class SwipeDownHelpItem : MonoBehaviour
{
    public GameObject SwipeDownRoot;
    public float MenuControllerDelay;

    private bool _enabled;

    private MenuController _menuController;

    public enum MenuController
    {
        NONE,
        DRAFTPICKS,
        NAVMENU
    }

    public void TurnOn()
    {
        _enabled = true;
        // Resetting to NONE means this check ends with the hint hidden unless SetMenuController
        // runs before the delay elapses.
        _menuController = MenuController.NONE;
        StartCoroutine(TrySetActive());
    }

    public void TurnOff()
    {
        _enabled = false;
    }

    public void SetMenuController(MenuController controller)
    {
        _menuController = controller;
        StartCoroutine(TrySetActive());
    }

    public void Update()
    {
        if (!_enabled || _menuController == MenuController.NONE  || ShellManager.Instance == null)
        {
            return;
        }

        if (ShellManager.Instance.helpItemInstanceList.Count <= 0)
        {
            return;
        }

        GameObject popUp = null;
        for (int i = 0; i < ShellManager.Instance.helpItemInstanceList.Count; ++i)
        {
            popUp = ShellManager.Instance.helpItemInstanceList[i];

            if (popUp == null || 
                !popUp.activeInHierarchy || 
                ShellManager.Instance.helpItemVisibilityList.Count <= 0)
            {
                continue;
            }

            SwipeDownRoot.SetActive(false);
            return;
        }
    }

    private IEnumerator TrySetActive()
    {
        yield return new WaitForSeconds(MenuControllerDelay);

        // Waits one extra frame after the delay so that changes made in the same frame are seen.
        yield return null;

        if (!_enabled ||
            _menuController == MenuController.NONE ||
            ShellManager.Instance.helpItemVisibilityList.Count > 0)
        {
            SwipeDownRoot.SetActive(false);
            yield break;
        }

        // When the help check fails, the root is left in whatever state it was already in.
        switch (_menuController)
        {
            case MenuController.DRAFTPICKS:
                if (AppManager.Instance.UserData.DoesUserNeedDraftPickHelp())
                {
                    SwipeDownRoot.SetActive(true);
                }
                break;
            case MenuController.NAVMENU:
                if (AppManager.Instance.UserData.DoesUserNeedCollectAchievementsHelp())
                {
                    SwipeDownRoot.SetActive(true);
                }
                break;
        }
    }
}
