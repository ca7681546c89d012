using System;
using UnityEngine;

/// <summary>
/// The yes/no dialog: Create shows the question with the Yes and No buttons and hands the answer
/// to the caller.
/// </summary>
public class ConfirmationWindow : MonoBehaviour
{
    public static ConfirmationWindow instance;

    public UILabel m_Text;
    public GameObject Yes;
    public GameObject No;

    Action<bool> m_OnResult;

    void Awake()
    {
        instance = this;
        UIEventListener.Get(Yes).onClick = OnYesClick;
        UIEventListener.Get(No).onClick = OnNoClick;
        SetOpen(false);
    }

    public static void Create(string text, Action<bool> onResult)
    {
        instance.m_Text.text = text;
        instance.m_OnResult = onResult;
        instance.SetOpen(true);
    }

    void SetOpen(bool open)
    {
        m_Text.gameObject.SetActive(open);
        Yes.SetActive(open);
        No.SetActive(open);
    }

    void OnYesClick(GameObject go)
    {
        Answer(true);
    }

    void OnNoClick(GameObject go)
    {
        Answer(false);
    }

    void Answer(bool result)
    {
        SetOpen(false);
        m_OnResult(result);
    }
}
