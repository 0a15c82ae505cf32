using UnityEngine;

/// <summary>
/// What the menus write their text through: passes text and colour to the NGUI label on its own
/// object, adding one when there is none.
/// </summary>
public class LocalizedLabelProxy : MonoBehaviour
{
    private UILabel label;

    public string text
    {
        get { return Label.text; }
        set { Label.text = value; }
    }

    public Color color
    {
        get { return Label.color; }
        set { Label.color = value; }
    }

    private UILabel Label
    {
        get
        {
            if (label == null)
            {
                label = GetComponent<UILabel>();
                if (label == null)
                {
                    label = gameObject.AddComponent<UILabel>();
                }
            }
            return label;
        }
    }
}
