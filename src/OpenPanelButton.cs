using UnityEngine;

public class OpenPanelButton : MonoBehaviour
{
    static GameObject m_OpenPanel;

    /// <summary>
    /// Closes the panel opened before and opens this one; null only closes.
    /// </summary>
    public static void Open(GameObject panel)
    {
        if (m_OpenPanel != null)
        {
            m_OpenPanel.SetActive(false);
        }
        m_OpenPanel = panel;
        if (panel != null)
        {
            panel.SetActive(true);
        }
    }
}
