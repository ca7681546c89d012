using System.Collections;
using UnityEngine;

/// <summary>
/// The on-screen notice: a label shown for a few seconds; a new notice replaces the one shown.
/// </summary>
public class TextEffect : MonoBehaviour
{
    public static TextEffect instance;

    public UILabel m_Label;
    public float m_ShowTime = 2f;

    void Awake()
    {
        instance = this;
        m_Label.gameObject.SetActive(false);
    }

    public static void Notice(string text)
    {
        instance.StopAllCoroutines();
        instance.m_Label.text = text;
        instance.m_Label.gameObject.SetActive(true);
        instance.StartCoroutine(instance.HideLater());
    }

    IEnumerator HideLater()
    {
        yield return new WaitForSeconds(m_ShowTime);
        m_Label.gameObject.SetActive(false);
    }

    /// <summary>
    /// Takes the notice down before the scene is reloaded.
    /// </summary>
    public static void Release()
    {
        instance.StopAllCoroutines();
        instance.m_Label.gameObject.SetActive(false);
    }
}
