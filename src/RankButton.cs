/*
 * On press, shows every m_Button object and hides m_RankInfo for a General button, or does the
 * reverse for a Rank button; release is ignored.
 */
using UnityEngine;

public class RankButton : MonoBehaviour
{
    public enum ButtonType
    {
        General,
        Rank,
    }
    public GameObject[] m_Button;
    public UILabel m_RankInfo;

    public ButtonType isType;

    public void OnPress(bool pressed)
    {
        if (!pressed)
        {
            return;
        }
        for (int i = 0; i < m_Button.Length; i++)
        {
            m_Button[i].SetActive(isType == ButtonType.General);
        }
        m_RankInfo.SetActive(!(isType == ButtonType.General));
    }
}
