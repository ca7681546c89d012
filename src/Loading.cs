using System.Collections;
using UnityEngine;

/// <summary>
/// The overlay that blocks the screen while the game waits for the server.
/// </summary>
public class Loading : MonoBehaviour
{
    public static Loading instance;

    public UILabel m_Label;

    void Awake()
    {
        instance = this;
        m_Label.text = "Loading...";
        m_Label.gameObject.SetActive(false);
    }

    public static void Show()
    {
        instance.StopAllCoroutines();
        instance.m_Label.gameObject.SetActive(true);
    }

    public static void WaitShow()
    {
        Show();
    }

    /// <summary>
    /// Shows the overlay and hides it after the given seconds unless Hide comes first.
    /// </summary>
    public void WaitShow(float seconds)
    {
        Show();
        StartCoroutine(HideLater(seconds));
    }

    IEnumerator HideLater(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Hide();
    }

    public static void Hide()
    {
        instance.StopAllCoroutines();
        instance.m_Label.gameObject.SetActive(false);
    }
}
