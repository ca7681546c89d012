using System.Collections;
using UnityEngine;

/// <summary>
/// OtherSkillForm's skill 0. Each use counts in its usage (the exp behind its level) and for 30
/// seconds multiplies the monsters' coin by 1 plus a tenth of its level; state 1 while it runs.
/// </summary>
public class FriendSkill : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Name;
    public UILabel m_Lv;
    public UISprite m_ExpBar;

    protected virtual int Number
    {
        get { return 0; }
    }

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnSkillClick;
    }

    /// <summary>
    /// A run does not outlive the game, so a skill saved while running is ready again.
    /// </summary>
    public void SetSkill()
    {
        OtherSkillForm.instance.m_SkillState[Number] = 0;
        SetLang();
    }

    public void SetLang()
    {
        int exp;
        int.TryParse(OtherSkillForm.GetSkillUsage(Number), out exp);
        m_Icon.spriteName = OtherSkillForm.GetSkillIcon(Number);
        m_Name.text = TextLocalization.Language.text(OtherSkillForm.GetSkillName(Number));
        m_Lv.text = "Lv " + OtherSkillForm.ExpToLv(Number, exp);
        m_ExpBar.fillAmount = exp / OtherSkillForm.ExpBar(Number, exp);
    }

    void OnSkillClick(GameObject i_go)
    {
        if (OtherSkillForm.GetSkillState(Number) == 1)
        {
            return;
        }
        int exp;
        int.TryParse(OtherSkillForm.GetSkillUsage(Number), out exp);
        OtherSkillForm.instance.m_UsageTime[Number] = (exp + 1).ToString();
        PxTapGameControl.instance.StartCoroutine(Run(Number, 1f + 0.1f * OtherSkillForm.ExpToLv(Number, exp)));
        SetLang();
    }

    static IEnumerator Run(int n, float i_Utility)
    {
        OtherSkillForm.instance.m_SkillState[n] = 1;
        OtherSkillForm.instance.m_Utility[n] = i_Utility;
        yield return new WaitForSeconds(30f);
        OtherSkillForm.instance.m_Utility[n] = 1f;
        OtherSkillForm.instance.m_SkillState[n] = 0;
    }
}
