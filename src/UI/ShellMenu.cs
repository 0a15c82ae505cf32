using UnityEngine;

/// <summary>
/// A menu of the main menu (shell). ShellManager initialises every menu once, and shows one
/// named menu at a time, entering it when it comes on screen.
/// </summary>
public class ShellMenu : MonoBehaviour
{
    /// <summary>
    /// The name ShellManager shows this menu by; empty for the menus that are always on screen
    /// (the common header and footer). A ShellHeader takes the name of its section.
    /// </summary>
    public string MenuName;

    public bool IsInitialized { get; private set; }

    public bool IsEntered { get; private set; }

    /// <summary>
    /// The frame of the latest Refresh of a menu that redraws on Refresh.
    /// </summary>
    public int LastRefreshFrame { get; private set; }

    public virtual void Init()
    {
        IsInitialized = true;
    }

    /// <summary>
    /// Redraws the menu from the user's data.
    /// </summary>
    public virtual void Refresh()
    {
        LastRefreshFrame = Time.frameCount;
    }

    /// <summary>
    /// Called when the menu comes on screen; it is redrawn then.
    /// </summary>
    public virtual void OnEnter()
    {
        IsEntered = true;
        Refresh();
    }

    public virtual void OnExit()
    {
        IsEntered = false;
    }
}
