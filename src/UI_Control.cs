/*
 * Holds scene references for the main game UI: daily and boss buttons and timers, feature panel
 * buttons, top and bottom containers, currency and level labels, boss and pet bars, skill objects,
 * menu fields and their menu buttons. It has no behaviour of its own, so other components act on
 * these objects by reading its fields.
 */
using UnityEngine;

public class UI_Control : MonoBehaviour {

    public GameObject m_EnterDailyBut;
    public GameObject m_ExitDailyBut;
    public GameObject m_BossBut;
    public GameObject m_BossTimeTxtObj;
    public GameObject m_info;

    public GameObject m_FeaturesPanelUI;
    public GameObject m_CloseFeaturesBtn;
    public GameObject m_OfflineCoinBtn;
    public GameObject m_PetWeaponBtn;
	public GameObject m_DailyBossBtn;
	public GameObject m_RankBtn;

    public Transform m_TopUI;
    public Transform m_BotUI;

	public UILabel m_BossButtxt;
    public UILabel m_BossTimeTxt;
    public UILabel m_LevelLabel;
    public UILabel m_LevelPointLabel;
    public UILabel m_MoneyLabel;
    public UILabel m_GemLabel;
    public UILabel m_AFLabel;
	public UISprite m_PetASUI;
	public UILabel m_BakemonoHP;
	public UILabel m_BakemonoName;
	public UISprite m_BossTimeBar;
	public UISprite m_BakemonoHPBar;
    public PetDeath m_PetDeathPanel;

    public HeroSkill[] m_HeroSkill;
    public FriendSkill m_FriendSkill;
    public GuildSkill m_GuildSkill;


    /// <summary>
    /// SummonPetField's OpenUI and CloseUI only toggle its game object.
    /// </summary>
    public SummonPetField m_SummonPetField;
    public CharacterSkillField m_CharacterSkillField;
    public ArtifactField m_ArtifactField;
    public OtherItemField m_OtherItemField;
    public EquipmentField m_EquipmentField;

    public GameObject m_ChUIMenuBut;
    public GameObject m_PetUIMenuBut;
    public GameObject m_AFUIMenuBut;
    public GameObject m_OtUIMenuBut;
    public GameObject m_EmUIMenuBut;

}
