/*
 * Clicking this object opens m_RankPanel when PxTapGameControl.instance.m_isRank is nonzero, and
 * m_IsGotoRankPanel when it is 0.
 */
using UnityEngine;

public class RankState : MonoBehaviour {

    public GameObject m_RankPanel;

    public GameObject m_IsGotoRankPanel;

    void Start () {

        // Assigning with = replaces any onClick handler already set on this object.
        UIEventListener.Get( gameObject ).onClick = OnRankBtn;
    }

    void OnRankBtn(GameObject go)
    { 
        if (PxTapGameControl.instance.m_isRank == 0)
        {
            m_IsGotoRankPanel.SetActive(true);
        }
        else
        {
            m_RankPanel.SetActive(true);
        }
    }
}
