/*
 * Fills a panel with the total equipment level and six percentage bonuses taken from
 * EquipmentFrom's static totals, each label a localized caption followed by its value, then shows
 * the panel. The close button is hooked in Start and hides the panel again. Values are read only
 * when OpenUI runs.
 */
using UnityEngine;

/// <summary>
/// What the worn equipment adds up to: total level and the six bonuses.
/// </summary>
public class HeroEquipmentState : MonoBehaviour
{
    public UILabel m_AllLv;
    public UILabel m_Damage;
    public UILabel m_CrityDamage;
    public UILabel m_AddCoin;
    public UILabel m_MoneyCoin;
    public UILabel m_Crity;
    public UILabel m_TouchDamage;
    public GameObject m_CloseBtn;

    void Start()
    {
        UIEventListener.Get(m_CloseBtn).onClick = go => gameObject.SetActive(false);
    }

    public void OpenUI()
    {
        m_AllLv.text = TextLocalization.Language.text("EMtxt018") + " : " + EquipmentFrom.GetAllLv();
        // Only the damage line puts a plus sign after its caption; the other lines join caption
        // and number directly.
        m_Damage.text = TextLocalization.Language.text("cohtap032") + "+" + EquipmentFrom.GetAllDamage() + "%";
        m_CrityDamage.text = TextLocalization.Language.text("cohtap127") + EquipmentFrom.GetCrityDamage() + "%";
        m_AddCoin.text = TextLocalization.Language.text("cohtap126") + EquipmentFrom.GetAddCoin() + "%";
        m_MoneyCoin.text = TextLocalization.Language.text("cohtap118") + EquipmentFrom.GetMoneyCoin() + "%";
        m_Crity.text = TextLocalization.Language.text("cohtap123") + EquipmentFrom.GetCrity() + "%";
        m_TouchDamage.text = TextLocalization.Language.text("cohtap125") + EquipmentFrom.GetTouchDamage() + "%";
        gameObject.SetActive(true);
    }
}
