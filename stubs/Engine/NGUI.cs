// Stand-in for the NGUI widget kit: labels, sprites, textures, fonts, text fields and buttons, keeping what they show.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text;

    public UIFont bitmapFont;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

/// <summary>
/// A text field: value is what the user has typed.
/// </summary>
public class UIInput : MonoBehaviour
{
    public string value;
}

public class UIFont : MonoBehaviour
{
    public UIFont replacement;
}

/// <summary>
/// A handler that a button calls.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    /// <summary>
    /// Calls the target's method of that name, public or not, as the engine's messages do.
    /// </summary>
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
        if (method == null)
        {
            throw new MissingMethodException(target.GetType().Name, methodName);
        }
        callback = () => method.Invoke(target, null);
    }

    public void Execute()
    {
        callback();
    }
}

/// <summary>
/// A button keeps its click handlers; Click is the stand-in for a tap.
/// </summary>
public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    public void Click()
    {
        if (!isActiveAndEnabled)
        {
            return;
        }
        foreach (EventDelegate handler in onClick.ToArray())
        {
            handler.Execute();
        }
    }
}
