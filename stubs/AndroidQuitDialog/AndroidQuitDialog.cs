// Stand-in for the studio's Android quit dialog (the device's back-button prompt): there is no
// device here, so whether it is on is kept and printed.
using UnityEngine;

public class AndroidQuitDialog
{
    public static bool isActive;

    public static void SetActive(bool active)
    {
        isActive = active;
        Debug.Log("[AndroidQuitDialog] " + (active ? "on" : "off"));
    }
}
