/*
 * Sets the text and colour of up to three optional labels in one call.
 */
using UnityEngine;

public class TripleLabelItem : MonoBehaviour
{
    public LocalizedLabelProxy Label1Proxy;
    public LocalizedLabelProxy Label2Proxy;
    public LocalizedLabelProxy Label3Proxy;

    public void Set(string text1, string text2, string text3, 
        Color color1 = default(Color), Color color2 = default(Color), Color color3 = default(Color))
    {
        // default(Color) is transparent black, so an omitted colour, or an explicit Color.clear,
        // is shown as white instead.
        if (color1 == default(Color))
            color1 = Color.white;
        if (color2 == default(Color))
            color2 = Color.white;
        if (color3 == default(Color))
            color3 = Color.white;

        if (Label1Proxy != null)
        {
            Label1Proxy.text = text1;
            Label1Proxy.color = color1;
        }
        if (Label2Proxy != null)
        {
            Label2Proxy.text = text2;
            Label2Proxy.color = color2;
        }
        if (Label3Proxy != null)
        {
            Label3Proxy.text = text3;
            Label3Proxy.color = color3;
        }
    }

}
