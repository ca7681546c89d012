/*
 * Runs the equipment panel, which has a drop-down menu that folds open and shut by scaling its
 * height. Three tab buttons open the shop, state or stock view and toggle the menu. Three point
 * buttons open the level-up view in a given mode and fold the menu if it is open. m_MoveState
 * passes from Close to Move to Open and back, and tab clicks are refused while it is Move.
 * SetValue fills the summary labels from EquipmentFrom each time the panel is enabled.
 */
using UnityEngine;
using System.Collections;

public class EquipmentField : MonoBehaviour {
    public GameObject m_EmListBtn;
    public GameObject m_EmShopBtn;
    public GameObject m_EmStateBtn;
    public GameObject m_EmStockBtn;

    public GameObject m_EmListUI;
    public GameObject m_EmShopUI;
    public HeroEquipmentStock m_EmStockUI;
    public HeroEquipmentState m_EmStateUI;

    public UILabel m_AllEMLevel;
    public UILabel m_nextLevel;
    public UILabel m_nextAby;

    public UILabel m_AFFreeUpValue;
    public UILabel m_AllAFFreeUpValue;
    public UILabel m_SkillFreeUpValue;
    public UILabel m_AllSkillFreeUpValue;
    public UILabel m_EMFreeUpValue;

    public GameObject m_SetAFPointsBtn;
    public GameObject m_SetSkillPointsBtn;
    public GameObject m_SetEMPointsBtn;

    public UISprite m_Array;
    public UISprite m_ShopMask;
    public UISprite m_EmkuMask;

    public EquipmentLevelUP m_EMlevelUpUI;

    enum UIMove
    { 
        Open,
        Move,
        Close,

    }
    /// <summary>
    /// Move marks a fold in progress; ListOpenUI does nothing in that state, so a second fold
    /// cannot start mid-animation.
    /// </summary>
    UIMove m_MoveState = UIMove.Close;

    void Start()
    {
        // The shop is initialised before any click handler can open it.
        m_EmShopUI.GetComponent<EquipmentShop>().Init();
        UIEventListener.Get(m_EmListBtn).onClick = OnListOpen;
        UIEventListener.Get(m_EmShopBtn).onClick = OnOpenShop;
        UIEventListener.Get(m_EmStateBtn).onClick = OnOpenState;
        UIEventListener.Get(m_EmStockBtn).onClick = OnOpenStock;
        UIEventListener.Get(m_SetAFPointsBtn).onClick = OnSetAFClick;
        UIEventListener.Get(m_SetEMPointsBtn).onClick = OnSetEMClick;
        UIEventListener.Get(m_SetSkillPointsBtn).onClick = OnSetSkillClick;
    }
    void OnEnable()
    {
        m_EmListUI.SetActive(false);
        m_Array.flip = UIBasicSprite.Flip.Nothing;
        // A fold cut short by closing the panel stops with it, so the state starts closed too.
        m_MoveState = UIMove.Close;
        SetValue();
    }
    public void SetValue()
    {
        m_AllEMLevel.text = TextLocalization.Language.text("EMtxt018") + " : " + EquipmentFrom.GetAllLv();
        // Below 80, the label shows m_Ptv * 50 + 50 (for example, m_Ptv 3 shows 200); at 80 or
        // above, both this label and the next show EMtxt029 instead.
        m_nextLevel.text = (EquipmentFrom.instance.m_Ptv < 80f) ?  TextLocalization.Language.text("EMtxt025") + " : " + (EquipmentFrom.instance.m_Ptv * 50f + 50f) : TextLocalization.Language.text("EMtxt029");
        m_nextAby.text = (EquipmentFrom.instance.m_Ptv < 80f) ? TextLocalization.Language.text("EMtxt026") + ":" + EquipmentFrom.SetEMLevelAby(EquipmentFrom.instance.m_Ptv) : TextLocalization.Language.text("EMtxt029");
        m_AFFreeUpValue.text = TextLocalization.Language.text("EMtxt027") + ":" + EquipmentFrom.GetRemainAFPoints();
        m_AllAFFreeUpValue.text = TextLocalization.Language.text("EMtxt028") + ":" + EquipmentFrom.instance.m_AllAFPoints;
        m_SkillFreeUpValue.text = TextLocalization.Language.text("EMtxt027") + ":" + EquipmentFrom.GetRemainSkillPoints();
        m_AllSkillFreeUpValue.text = TextLocalization.Language.text("EMtxt028") + ":" + EquipmentFrom.instance.m_AllSkillPoints;
        m_EMFreeUpValue.text = TextLocalization.Language.text("EMtxt027") + ":" + EquipmentFrom.GetRemainEMPoints();
    }

    void OnListOpen(GameObject i_go)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		// There is no Move check here, but ListOpenUI ignores calls made during a fold.
		StartCoroutine(ListOpenUI());
    }
    void OnOpenShop(GameObject i_go)
    {
        // Refused during a fold, so the shop is not shown while the menu is mid-animation.
        if (m_MoveState == UIMove.Move)
        {
            return;
        }
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
        m_EmShopUI.SetActive(true);
        StartCoroutine(ListOpenUI());
    }
    void OnOpenState(GameObject i_go)
    {
        if (m_MoveState == UIMove.Move)
        {
            return;
        }
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
        m_EmStateUI.OpenUI();
        StartCoroutine(ListOpenUI());
    }
    void OnOpenStock(GameObject i_go)
    {
        if (m_MoveState == UIMove.Move)
        {
            return;
        }
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
        m_EmStockUI.OpenUI();
        StartCoroutine(ListOpenUI());
    }
    void OnSetSkillClick(GameObject go)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
        m_EMlevelUpUI.OpenUI((int)SetPoints.Skills);
        // The level-up view opens whatever the menu's state, but the menu folds shut only when
        // fully open; in Move it finishes its current fold.
        if (m_MoveState == UIMove.Open)
        {
            StartCoroutine(ListOpenUI());
        }
    }
    void OnSetEMClick(GameObject go)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
        m_EMlevelUpUI.OpenUI((int)SetPoints.EMPoints);
        if (m_MoveState == UIMove.Open)
        {
            StartCoroutine(ListOpenUI());
        }
    }
    void OnSetAFClick(GameObject go)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
        m_EMlevelUpUI.OpenUI((int)SetPoints.AbstatePoints);
        if (m_MoveState == UIMove.Open)
        {
            StartCoroutine(ListOpenUI());
        }
    }

    public void OpenUI()
    {
        // Activating the panel runs OnEnable, which hides the menu and refreshes every label.
        gameObject.SetActive(true);
    }
    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
    IEnumerator ListOpenUI()
    {
        // Each call flips the menu: Close unfolds it and Open folds it, with Move held throughout.
        if (m_MoveState == UIMove.Close)
        {
            m_MoveState = UIMove.Move;
            // Both masks are set before the menu shows, from the shop's CheckisBuy result and from
            // whether any new equipment items are pending.
            m_ShopMask.SetActive(m_EmShopUI.GetComponent<EquipmentShop>().CheckisBuy());
            m_EmkuMask.SetActive(EquipmentFrom.instance.m_NewEMItem.Count > 0);
            m_EmListUI.SetActive(true);
            // The step is nine times the frame time, so a fold takes about a ninth of a second at
            // any frame rate.
            for (float _time = 0.0f; _time <= 1f; _time += Time.deltaTime * 9f)
            {
                m_EmListUI.transform.localScale = new Vector3(1f, Mathf.Min(1f, _time), 1f);
                yield return new WaitForFixedUpdate();
            }
            // The last step at or below 1 stops short of it (0.9 at 30 frames a second), so the
            // menu is set to full height after the loop.
            m_EmListUI.transform.localScale = Vector3.one;
            m_Array.flip = UIBasicSprite.Flip.Vertically;
            m_MoveState = UIMove.Open;
        }
        else if (m_MoveState == UIMove.Open)
        {
            m_MoveState = UIMove.Move;
            // The last step stays at or above 0 and Max clamps the scale, and the menu is then
            // hidden outright.
            for (float _time = 1f; _time >= 0f; _time -= Time.deltaTime * 9f)
            {
                m_EmListUI.transform.localScale = new Vector3(1f, Mathf.Max(0f, _time), 1f);
                yield return new WaitForFixedUpdate();
            }
            m_Array.flip = UIBasicSprite.Flip.Nothing;
            m_EmListUI.SetActive(false);
            m_MoveState = UIMove.Close;
        }
    }
}
