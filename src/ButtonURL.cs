using UnityEngine;

/// <summary>
/// A button that opens its address.
/// </summary>
public class ButtonURL : MonoBehaviour
{
    public string URL;

    void OnClick()
    {
        Application.OpenURL(URL);
    }
}
