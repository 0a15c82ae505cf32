using System;
using UnityEngine;

/// <summary>
/// The host's part: loads the first scene and runs the engine's player loop until the main menu
/// is up, then prints what the header and the footer show.
/// </summary>
public static class Program
{
    public static int Main()
    {
        Scenes.Register();
        Application.LoadLevel("Boot");

        bool menuUp = PlayerLoop.RunUntil(() => ShellManager.Instance != null && !ShellManager.Instance.IsLoading(), 60 * 60);
        if (!menuUp)
        {
            Console.WriteLine("The main menu did not come up.");
            return 1;
        }
        PlayerLoop.Frame();

        CommonHeader header = UnityEngine.Object.FindObjectOfType<CommonHeader>();
        CommonFooter footer = UnityEngine.Object.FindObjectOfType<CommonFooter>();
        Console.WriteLine("Main menu: " + ShellManager.Instance.SectionName);
        Console.WriteLine("Header: soft currency " + header.SoftCurrencyProxy.text + ", hard currency " + header.HardCurrencyProxy.text);
        Console.WriteLine("Footer: " + footer.UserNameLabelProxy.text + ", wins " + footer.WinsNumberLabelProxy.text + ", losses " + footer.LossesNumberLabelProxy.text);
        return 0;
    }
}
