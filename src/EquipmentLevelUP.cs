/*
 * Lets the player spend free tier points of one kind, one point per tap. OpenUI stores the kind
 * and draws the rows. Each tap checks the points of that kind that remain, raises the tapped row's
 * count in EquipmentFrom, refreshes the game UI and redraws the rows. The remaining count is
 * computed each time from the tier and the points already spent, so no separate counter is kept.
 */
using System;
using UnityEngine;

/// <summary>
/// Spends the free points of one kind (SetPoints): each tap on row i adds a point to owned
/// artifact row i, hero skill i or equipment group i, while points of that kind remain.
/// </summary>
public class EquipmentLevelUP : MonoBehaviour
{
    public UILabel m_Remain;
    public GameObject[] m_Btn;
    public UILabel[] m_Txt;
    public GameObject m_CloseBtn;

    /// <summary>
    /// Set by OpenUI and read by GetRemain, SetList and OnAddClick; any kind other than artifacts
    /// or skills is treated as equipment groups.
    /// </summary>
    SetPoints m_Kind;

    void Start()
    {
        for (int i = 0; i < m_Btn.Length; i++)
        {
            UIEventListener.Get(m_Btn[i]).onClick = OnAddClick;
        }
        UIEventListener.Get(m_CloseBtn).onClick = go => gameObject.SetActive(false);
    }

    public void OpenUI(int i_Kind)
    {
        m_Kind = (SetPoints)i_Kind;
        gameObject.SetActive(true);
        SetList();
    }

    /// <summary>
    /// Remaining points are the tier m_Ptv less the points of this kind already spent; for example,
    /// at tier 12 with 5 skill points spent, 7 remain.
    /// </summary>
    int GetRemain()
    {
        switch (m_Kind)
        {
            case SetPoints.AbstatePoints:
                return (int)EquipmentFrom.GetRemainAFPoints();
            case SetPoints.Skills:
                return (int)EquipmentFrom.GetRemainSkillPoints();
            default:
                return (int)EquipmentFrom.GetRemainEMPoints();
        }
    }

    /// <summary>
    /// Artifact rows are named after the artifact, skill rows after the hero's skill.
    /// </summary>
    void SetList()
    {
        // Artifact rows follow how many artifacts are owned, while skills and equipment groups
        // have six rows; buttons past that count are hidden.
        int rows = (m_Kind == SetPoints.AbstatePoints) ? ArtifactForm.instance.GetAFHaveCount() : 6;
        m_Remain.text = TextLocalization.Language.text("EMtxt027") + ":" + GetRemain();
        for (int i = 0; i < m_Btn.Length; i++)
        {
            m_Btn[i].SetActive(i < rows);
            if (i >= rows)
            {
                continue;
            }
            switch (m_Kind)
            {
                case SetPoints.AbstatePoints:
                    m_Txt[i].text = TextLocalization.Language.text(ArtifactForm.instance.GetAFHave(i, 1)) + " +" + (int)EquipmentFrom.instance.m_AFPoints[i];
                    break;
                case SetPoints.Skills:
                    m_Txt[i].text = TextLocalization.Language.text(HeroSkillItem.NameKey(i, PxTapGameControl.instance.m_Character)) + " +" + (int)EquipmentFrom.instance.m_SkillPoints[i];
                    break;
                default:
                    m_Txt[i].text = "+" + (int)EquipmentFrom.instance.m_EMPoints[i];
                    break;
            }
        }
    }

    void OnAddClick(GameObject i_go)
    {
        // The tapped button's place in m_Btn is its row, and it indexes the points array of the
        // current kind.
        int i = Array.IndexOf(m_Btn, i_go);
        // With no points left, a tap changes nothing and the rows are not redrawn.
        if (GetRemain() <= 0)
        {
            return;
        }
        switch (m_Kind)
        {
            case SetPoints.AbstatePoints:
                EquipmentFrom.instance.m_AFPoints[i]++;
                // The point raises the artifact's bonus levels.
                PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].SetInfor(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)));
                break;
            case SetPoints.Skills:
                EquipmentFrom.instance.m_SkillPoints[i]++;
                break;
            default:
                EquipmentFrom.instance.m_EMPoints[i]++;
                break;
        }
        // The game UI is refreshed so the new point takes effect, then the rows and the lower
        // remaining count are redrawn.
        PxTapGameControl.instance.UIUpdateNOW();
        SetList();
    }
}
