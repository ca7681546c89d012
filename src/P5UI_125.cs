using UnityEngine;

/// <summary>
/// The HUD's title changer (PXHUD.titleChanger); nothing calls into it.
/// </summary>
public class P5UI_125 : MonoBehaviour
{
}
