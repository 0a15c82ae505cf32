using UnityEngine;

/// <summary>
/// A menu of the main menu (shell). ShellManager initialises every menu once, and shows one
/// named menu at a time, entering it when it comes on screen. Init and Refresh are for the menus
/// to override; a plain menu has nothing to set up or redraw.
/// </summary>
public class ShellMenu : MonoBehaviour
{
    /// <summary>
    /// The name ShellManager shows this menu by; empty for the menus that are always on screen
    /// (the common header and footer). A ShellHeader takes the name of its section.
    /// </summary>
    public string MenuName;

    public bool IsEntered { get; private set; }

    public virtual void Init()
    {
    }

    /// <summary>
    /// Redraws the menu from the user's data.
    /// </summary>
    public virtual void Refresh()
    {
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
