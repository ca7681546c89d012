/*
 * Drives the hero equipment screen. It shows the current hero's name and level and the six
 * equipment slots, lists the items of the selected slot, and equips an item when its entry is
 * clicked. The equipped state lives in the static HeroForm slot arrays, which SetEMBtn, SetEMItem
 * and OpenUI read and OnEmClick writes. Item data comes from EquipmentFrom.GetEMHave, looked up by
 * slot, item index and field number. OpenUI opens the screen and picks the displayed hero whose
 * position anchors every preview effect. Preview effects come from ObjectPool and are closed on
 * disable, while OnEmClick also swaps the in-game effects stored in HeroForm.
 */
using System.Collections.Generic;
using System.Text;
using DarkTonic.MasterAudio;
using MovementEffects;
using UnityEngine;

public class HeroEquipmentStock : MonoBehaviour
{
    /// <summary>
    /// Selected slot page. Its integer value 0 to 5 indexes m_EqBtn, m_EqForm and m_EqBtnIcon, and
    /// it is passed to EquipmentFrom as the slot number.
    /// </summary>
    public enum NowEmPage
    {
        Em1xx,
        Em2xx,
        Em3xx,
        Em4xx,
        Em5xx,
        Em6xx
    }

    public UILabel m_PlayerName;
    public UILabel m_Lv;
    public UILabel m_AllAby;
    public GameObject m_FBShare;
    public GameObject m_ShopUI;
    public GameObject m_ShopBtn;
    public UIScrollView m_ScrollView;
    public GameObject[] m_EqBtn;
    public UISprite[] m_EqForm;
    public UISprite[] m_EqBtnIcon;
    public EquipmentItem[] m_EqItem;
    /// <summary>
    /// Replaced in OpenUI by the active entry of m_AllHeros; every preview effect is placed at its
    /// position.
    /// </summary>
    public GameObject m_EffectHero;
    public GameObject[] m_AllHeros;

    /// <summary>
    /// Preview effects for slots 1 to 6 shown on the hero model. The slot-4 one is a GFX placed
    /// with Setup rather than opened with SetOpen, and m_ef4xxS is the helper effect whose first
    /// child gives its x position.
    /// </summary>
    private GFXS m_ef1xx;
    private GFXS m_ef2xx;
    private GFXS m_ef3xx;
    private GFX m_ef4xx;
    private GFXS m_ef5xx;
    private GFXS m_ef6xx;
    private GFX m_ef4xxS;
    /// <summary>
    /// Selects the left (0) or right (1) helper effect and flips after each slot-4 placement for
    /// character 0.
    /// </summary>
    private int m_efIndex;
    private NowEmPage m_nowPage = NowEmPage.Em1xx;

    /// <summary>
    /// Wires every slot button to page selection and every item entry to equip-on-click. The
    /// entry's press, drag and scroll events are forwarded to the scroll view, so the list still
    /// scrolls when a drag starts on an entry.
    /// </summary>
    private void Start()
    {
        for (var i = 0; i < m_EqBtn.Length; i++)
        {
            UIEventListener.Get(m_EqBtn[i]).onClick = OnEqClick;
        }

        for (var i = 0; i < m_EqItem.Length; i++)
        {
            UIEventListener.Get(m_EqItem[i].gameObject).onClick = OnEmClick;
        }

        for (var i = 0; i < m_EqItem.Length; i++)
        {
            UIEventListener.Get(m_EqItem[i].gameObject).onDrag = OnEmDrag;
        }

        for (var i = 0; i < m_EqItem.Length; i++)
        {
            UIEventListener.Get(m_EqItem[i].gameObject).onScroll = OnEmScroll;
        }

        for (var i = 0; i < m_EqItem.Length; i++)
        {
            UIEventListener.Get(m_EqItem[i].gameObject).onPress = OnEmPress;
        }

        UIEventListener.Get(m_FBShare).onClick = OnFBShare;
        UIEventListener.Get(m_ShopBtn).onClick = OnShopOpen;
    }

    /// <summary>
    /// Hides this screen and shows the shop screen in its place; disabling this object triggers
    /// OnDisable.
    /// </summary>
    private void OnShopOpen(GameObject go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        gameObject.SetActive(false);
        m_ShopUI.SetActive(true);
    }

    /// <summary>
    /// Hides all hero models, then shows only the one indexed by the current character, so
    /// m_AllHeros needs an entry for every character index.
    /// </summary>
    public void OpenUI()
    {
        // chagneChar
        for (var i = 0; i < m_AllHeros.Length; i++)
        {
            m_AllHeros[i].SetActive(false);
        }

        m_AllHeros[PxTapGameControl.instance.m_Character].SetActive(true);
        m_EffectHero = m_AllHeros[PxTapGameControl.instance.m_Character];

        // The name comes from saved player data and the level from the game control's current
        // character level.
        m_PlayerName.text = PXSave.instance.playerName;
        m_Lv.text = PxTapGameControl.instance.m_CharacterLV.ToString();
        // Refreshes the slot buttons and the item list before the screen becomes active; SetEMItem
        // also hides the loading indicator.
        SetEMBtn();
        SetEMItem();
        gameObject.SetActive(true);

        //chagneEm
        if (HeroForm.m_EM1xx[0] != "NoItem")
        {
            // A preview effect field is replaced only when the slot holds an item other than
            // "NoItem". The null check after it opens whatever the field currently holds.
            m_ef1xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM1xx[0]);
        }

        if (m_ef1xx != null) m_ef1xx.SetOpen(m_EffectHero.transform.position);

        if (HeroForm.m_EM2xx[0] != "NoItem")
        {
            m_ef2xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM2xx[0]);
        }

        if (m_ef2xx != null) m_ef2xx.SetOpen(m_EffectHero.transform.position);

        if (HeroForm.m_EM3xx[0] != "NoItem")
        {
            m_ef3xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM3xx[0]);
        }

        if (m_ef3xx != null) m_ef3xx.SetOpen(m_EffectHero.transform.position);

        // The helper effect is taken from the pool on every open, on whichever side m_efIndex
        // selects, even when slot 4 shows no effect.
        m_ef4xxS = m_efIndex == 0
            ? ObjectPool.instance.GetObj<GFX>("GKLatkmahon")
            : ObjectPool.instance.GetObj<GFX>("GKRatkmahon");
        if (HeroForm.m_EM4xx[0] != "NoItem")
        {
            m_ef4xx = ObjectPool.instance.GetObj<GFX>("ShowEF/ef" + HeroForm.m_EM4xx[0]);
        }

        if (m_ef4xx != null)
        {
            // For character 0, the helper effect is set up at the hero first. The slot-4 effect is
            // then placed at the x of the helper's first child and the hero's y, with z at 0 from
            // the two-argument Vector3.
            if (PxTapGameControl.instance.m_Character == 0)
            {
                m_ef4xxS.Setup(m_EffectHero.transform.position);
                var vDst = m_ef4xxS.transform.GetChild(0);
                m_ef4xx.Setup(new Vector3(vDst.transform.position.x, m_EffectHero.transform.position.y));
                m_efIndex = Mathf.Abs(m_efIndex - 1);
            }
            else
            {
                m_ef4xx.Setup(m_EffectHero.transform.position);
            }
        }

        // Slots 5 and 6 follow the same pattern as slots 1 to 3.
        if (HeroForm.m_EM5xx[0] != "NoItem")
        {
            m_ef5xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM5xx[0]);
        }

        if (m_ef5xx != null) m_ef5xx.SetOpen(m_EffectHero.transform.position);

        if (HeroForm.m_EM6xx[0] != "NoItem")
        {
            m_ef6xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM6xx[0]);
        }

        if (m_ef6xx != null) m_ef6xx.SetOpen(m_EffectHero.transform.position);
    }

    /// <summary>
    /// Closes the preview effects of slots 1, 2, 3, 5 and 6 when the screen is disabled, as happens
    /// in OnShopOpen.
    /// </summary>
    private void OnDisable()
    {
        if (m_ef1xx != null) m_ef1xx.SetClose();
        if (m_ef2xx != null) m_ef2xx.SetClose();
        if (m_ef3xx != null) m_ef3xx.SetClose();
        if (m_ef5xx != null) m_ef5xx.SetClose();
        if (m_ef6xx != null) m_ef6xx.SetClose();
    }

    /// <summary>
    /// These three handlers pass touches on item entries through to m_ScrollView. Drag and scroll
    /// are ignored when the scroll view is missing or this object is inactive.
    /// </summary>
    private void OnEmPress(GameObject go, bool state)
    {
        m_ScrollView.Press(state);
    }

    private void OnEmDrag(GameObject go, Vector2 delta)
    {
        if (m_ScrollView && NGUITools.GetActive(this))
        {
            m_ScrollView.Drag();
        }
    }

    private void OnEmScroll(GameObject go, float delta)
    {
        if (m_ScrollView && NGUITools.GetActive(this))
        {
            m_ScrollView.Scroll(delta);
        }
    }

    /// <summary>
    /// Equips the clicked entry into the current slot. The entry's m_EMNumber is its index in the
    /// slot's item list, and GetEMHave(page, index, field) supplies its data: field 0 is the name
    /// used as icon and effect key, field 1 the value tracked in the new-item list, field 3 the
    /// level used for the frame, and field 2 another value stored alongside.
    /// </summary>
    private void OnEmClick(GameObject i_go)
    {
        // An entry still marked as new loses the mark once clicked, and its field-1 value is
        // removed from EquipmentFrom's new-item collection.
        if (i_go.GetComponent<EquipmentItem>().m_NewMask.activeInHierarchy)
        {
            i_go.GetComponent<EquipmentItem>().m_NewMask.SetActive(false);
            EquipmentFrom.instance.m_NewEMItem.Remove(EquipmentFrom.GetEMHave((int)m_nowPage,
                i_go.GetComponent<EquipmentItem>().m_EMNumber, 1));
        }

        MasterAudio.PlaySoundAndForget("Click");


        // The slot button updates at once: the frame comes from the item level (level 2 gives
        // "PICCmn52") and the icon from the item name.
        m_EqForm[(int)m_nowPage].spriteName =
            GetFrameSprite(int.Parse(EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>().m_EMNumber, 3)));
        m_EqBtnIcon[(int)m_nowPage].spriteName =
            EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>().m_EMNumber, 0);
        switch ((int)m_nowPage)
        {
            case 0:
                if (m_ef1xx != null) m_ef1xx.SetClose();
                // Each HeroForm slot array is filled as [0] name, [1] field 1, [2] field 3, [3]
                // field 2 and [4] list index. SetEMBtn reads [2] back as the level for the frame,
                // and SetEMItem compares [4] to mark the equipped entry.
                HeroForm.m_EM1xx[0] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 0);
                HeroForm.m_EM1xx[1] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 1);
                HeroForm.m_EM1xx[2] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 3);
                HeroForm.m_EM1xx[3] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 2);
                HeroForm.m_EM1xx[4] = i_go.GetComponent<EquipmentItem>().m_EMNumber.ToString();
                // The in-game effect keyed by the bare item name goes into HeroForm, and the
                // preview keyed by "ShowEF/ef" plus the name goes into this screen; "NoItem" sets
                // both to null. Here, as in slots 3 and 4, the in-game effect is stored but not
                // opened.
                if (HeroForm.m_EM1xx[0] != "NoItem")
                {
                    HeroForm.m_1xx = ObjectPool.instance.GetObj<GFXS>(HeroForm.m_EM1xx[0]);
                }
                else
                {
                    HeroForm.m_1xx = null;
                }

                if (HeroForm.m_EM1xx[0] != "NoItem")
                {
                    m_ef1xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM1xx[0]);
                }
                else
                {
                    m_ef1xx = null;
                }

                if (m_ef1xx != null) m_ef1xx.SetOpen(m_EffectHero.transform.position);
                break;
            case 1:
                if (m_ef2xx != null) m_ef2xx.SetClose();
                // Slots 2, 5 and 6 close the previous in-game effect before replacing it. They
                // open the new one at m_NowCharacter, the character in play, rather than at the
                // preview hero.
                if (HeroForm.m_2xx != null) HeroForm.m_2xx.SetClose();
                HeroForm.m_EM2xx[0] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 0);
                HeroForm.m_EM2xx[1] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 1);
                HeroForm.m_EM2xx[2] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 3);
                HeroForm.m_EM2xx[3] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 2);
                HeroForm.m_EM2xx[4] = i_go.GetComponent<EquipmentItem>().m_EMNumber.ToString();
                if (HeroForm.m_EM2xx[0] != "NoItem")
                {
                    HeroForm.m_2xx = ObjectPool.instance.GetObj<GFXS>(HeroForm.m_EM2xx[0]);
                }
                else
                {
                    HeroForm.m_2xx = null;
                }

                if (HeroForm.m_2xx != null)
                    HeroForm.m_2xx.SetOpen(PxTapGameControl.instance.m_NowCharacter.transform.position);
                if (HeroForm.m_EM2xx[0] != "NoItem")
                {
                    m_ef2xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM2xx[0]);
                }
                else
                {
                    m_ef2xx = null;
                }

                if (m_ef2xx != null) m_ef2xx.SetOpen(m_EffectHero.transform.position);

                break;
            case 2:

                if (m_ef3xx != null) m_ef3xx.SetClose();
                HeroForm.m_EM3xx[0] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 0);
                HeroForm.m_EM3xx[1] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 1);
                HeroForm.m_EM3xx[2] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 3);
                HeroForm.m_EM3xx[3] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 2);
                HeroForm.m_EM3xx[4] = i_go.GetComponent<EquipmentItem>().m_EMNumber.ToString();
                if (HeroForm.m_EM3xx[0] != "NoItem")
                {
                    HeroForm.m_3xx = ObjectPool.instance.GetObj<GFXS>(HeroForm.m_EM3xx[0]);
                }
                else
                {
                    HeroForm.m_3xx = null;
                }

                if (HeroForm.m_EM3xx[0] != "NoItem")
                {
                    m_ef3xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM3xx[0]);
                }
                else
                {
                    m_ef3xx = null;
                }

                if (m_ef3xx != null) m_ef3xx.SetOpen(m_EffectHero.transform.position);

                break;
            case 3:
                // Slot 4 keeps GFX effects, which are placed with Setup as in OpenUI rather than
                // opened with SetOpen.
                HeroForm.m_EM4xx[0] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 0);
                HeroForm.m_EM4xx[1] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 1);
                HeroForm.m_EM4xx[2] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 3);
                HeroForm.m_EM4xx[3] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 2);
                HeroForm.m_EM4xx[4] = i_go.GetComponent<EquipmentItem>().m_EMNumber.ToString();
                // m_efIndex alternates between 0 and 1, choosing the left or right helper effect
                // on each equip; Abs(0-1)=1, Abs(1-1)=0.
                m_ef4xxS = m_efIndex == 0
                    ? ObjectPool.instance.GetObj<GFX>("GKLatkmahon")
                    : ObjectPool.instance.GetObj<GFX>("GKRatkmahon");
                if (HeroForm.m_EM4xx[0] != "NoItem")
                {
                    HeroForm.m_4xx = ObjectPool.instance.GetObj<GFX>(HeroForm.m_EM4xx[0]);
                }
                else
                {
                    HeroForm.m_4xx = null;
                }

                if (HeroForm.m_EM4xx[0] != "NoItem")
                {
                    m_ef4xx = ObjectPool.instance.GetObj<GFX>("ShowEF/ef" + HeroForm.m_EM4xx[0]);
                }
                else
                {
                    m_ef4xx = null;
                }

                // Same placement as in OpenUI: for character 0 the helper goes first, then the
                // slot effect at the helper child's x, then m_efIndex flips so the next equip uses
                // the other helper.
                if (m_ef4xx != null)
                {
                    if (PxTapGameControl.instance.m_Character == 0)
                    {
                        m_ef4xxS.Setup(m_EffectHero.transform.position);
                        var vDst = m_ef4xxS.transform.GetChild(0);
                        m_ef4xx.Setup(new Vector3(vDst.transform.position.x, m_EffectHero.transform.position.y));
                        m_efIndex = Mathf.Abs(m_efIndex - 1);
                    }
                    else
                    {
                        m_ef4xx.Setup(m_EffectHero.transform.position);
                    }
                }

                break;
            case 4:
                if (m_ef5xx != null) m_ef5xx.SetClose();
                if (HeroForm.m_5xx != null) HeroForm.m_5xx.SetClose();
                HeroForm.m_EM5xx[0] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 0);
                HeroForm.m_EM5xx[1] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 1);
                HeroForm.m_EM5xx[2] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 3);
                HeroForm.m_EM5xx[3] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 2);
                HeroForm.m_EM5xx[4] = i_go.GetComponent<EquipmentItem>().m_EMNumber.ToString();
                if (HeroForm.m_EM5xx[0] != "NoItem")
                {
                    HeroForm.m_5xx = ObjectPool.instance.GetObj<GFXS>(HeroForm.m_EM5xx[0]);
                }
                else
                {
                    HeroForm.m_5xx = null;
                }

                if (HeroForm.m_5xx != null)
                    HeroForm.m_5xx.SetOpen(PxTapGameControl.instance.m_NowCharacter.transform.position);
                if (HeroForm.m_EM5xx[0] != "NoItem")
                {
                    m_ef5xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM5xx[0]);
                }
                else
                {
                    m_ef5xx = null;
                }

                if (m_ef5xx != null) m_ef5xx.SetOpen(m_EffectHero.transform.position);

                break;
            default:
                if (m_ef6xx != null) m_ef6xx.SetClose();
                if (HeroForm.m_6xx != null) HeroForm.m_6xx.SetClose();
                HeroForm.m_EM6xx[0] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 0);
                HeroForm.m_EM6xx[1] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 1);
                HeroForm.m_EM6xx[2] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 3);
                HeroForm.m_EM6xx[3] = EquipmentFrom.GetEMHave((int)m_nowPage, i_go.GetComponent<EquipmentItem>()
                    .m_EMNumber, 2);
                HeroForm.m_EM6xx[4] = i_go.GetComponent<EquipmentItem>().m_EMNumber.ToString();
                if (HeroForm.m_EM6xx[0] != "NoItem")
                {
                    HeroForm.m_6xx = ObjectPool.instance.GetObj<GFXS>(HeroForm.m_EM6xx[0]);
                }
                else
                {
                    HeroForm.m_6xx = null;
                }

                if (HeroForm.m_6xx != null)
                    HeroForm.m_6xx.SetOpen(PxTapGameControl.instance.m_NowCharacter.transform.position);
                if (HeroForm.m_EM6xx[0] != "NoItem")
                {
                    m_ef6xx = ObjectPool.instance.GetObj<GFXS>("ShowEF/ef" + HeroForm.m_EM6xx[0]);
                }
                else
                {
                    m_ef6xx = null;
                }

                if (m_ef6xx != null) m_ef6xx.SetOpen(m_EffectHero.transform.position);

                break;
        }

        // Redraws the list so the equipped mark moves to the clicked entry, since [4] now holds
        // its index.
        SetEMItem();
    }

    /// <summary>
    /// Shows the loading indicator, which SetEMItem hides at its end, so the two calls pair up.
    /// </summary>
    private void OnEqClick(GameObject i_go)
    {
        Loading.WaitShow();

        // The page is matched by object name, so the six slot buttons need distinct names. A click
        // that matches none of the first five selects Em6xx.
        if (i_go.name == m_EqBtn[0].name)
            m_nowPage = NowEmPage.Em1xx;
        else if (i_go.name == m_EqBtn[1].name)
            m_nowPage = NowEmPage.Em2xx;
        else if (i_go.name == m_EqBtn[2].name)
            m_nowPage = NowEmPage.Em3xx;
        else if (i_go.name == m_EqBtn[3].name)
            m_nowPage = NowEmPage.Em4xx;
        else if (i_go.name == m_EqBtn[4].name)
            m_nowPage = NowEmPage.Em5xx;
        else
            m_nowPage = NowEmPage.Em6xx;

        // Scrolls the list back to its start before it is refilled for the new page.
        m_ScrollView.ResetPosition();
        SetEMItem();
        MasterAudio.PlaySoundAndForget("Click");
    }

    /// <summary>
    /// Draws the six slot buttons from the HeroForm arrays. An empty [1] means nothing is equipped
    /// and gives the "NoItem" icon with the "PICCmn19" frame. Otherwise [0] is the icon and [2] is
    /// parsed as the level for GetFrameSprite. With the default arrays, every slot starts empty.
    /// </summary>
    public void SetEMBtn()
    {
        if (HeroForm.m_EM1xx[1] == string.Empty)
        {
            m_EqBtnIcon[0].spriteName = "NoItem";
            m_EqForm[0].spriteName = "PICCmn19";
        }
        else
        {
            m_EqBtnIcon[0].spriteName = HeroForm.m_EM1xx[0];
            m_EqForm[0].spriteName = GetFrameSprite(int.Parse(HeroForm.m_EM1xx[2]));
        }

        if (HeroForm.m_EM2xx[1] == string.Empty)
        {
            m_EqBtnIcon[1].spriteName = "NoItem";
            m_EqForm[1].spriteName = "PICCmn19";
        }
        else
        {
            m_EqBtnIcon[1].spriteName = HeroForm.m_EM2xx[0];
            m_EqForm[1].spriteName = GetFrameSprite(int.Parse(HeroForm.m_EM2xx[2]));
        }

        if (HeroForm.m_EM3xx[1] == string.Empty)
        {
            m_EqBtnIcon[2].spriteName = "NoItem";
            m_EqForm[2].spriteName = "PICCmn19";
        }
        else
        {
            m_EqBtnIcon[2].spriteName = HeroForm.m_EM3xx[0];
            m_EqForm[2].spriteName = GetFrameSprite(int.Parse(HeroForm.m_EM3xx[2]));
        }

        if (HeroForm.m_EM4xx[1] == string.Empty)
        {
            m_EqBtnIcon[3].spriteName = "NoItem";
            m_EqForm[3].spriteName = "PICCmn19";
        }
        else
        {
            m_EqBtnIcon[3].spriteName = HeroForm.m_EM4xx[0];
            m_EqForm[3].spriteName = GetFrameSprite(int.Parse(HeroForm.m_EM4xx[2]));
        }

        if (HeroForm.m_EM5xx[1] == string.Empty)
        {
            m_EqBtnIcon[4].spriteName = "NoItem";
            m_EqForm[4].spriteName = "PICCmn19";
        }
        else
        {
            m_EqBtnIcon[4].spriteName = HeroForm.m_EM5xx[0];
            m_EqForm[4].spriteName = GetFrameSprite(int.Parse(HeroForm.m_EM5xx[2]));
        }

        if (HeroForm.m_EM6xx[1] == string.Empty)
        {
            m_EqBtnIcon[5].spriteName = "NoItem";
            m_EqForm[5].spriteName = "PICCmn19";
        }
        else
        {
            m_EqBtnIcon[5].spriteName = HeroForm.m_EM6xx[0];
            m_EqForm[5].spriteName = GetFrameSprite(int.Parse(HeroForm.m_EM6xx[2]));
        }


    }

    /// <summary>
    /// Redraws the list for the current page, then shows the slot's summary bonus in m_AllAby.
    /// </summary>
    public void SetEMItem()
    {
        for (var i = 0; i < m_EqItem.Length; i++)
        {
            m_EqItem[i].CloseUI();
        }

        if ((int)m_nowPage == 0)
        {
            // Only the first GetEMQuantity(page) entries are filled, so m_EqItem must hold at
            // least that many. Each entry gets the slot, its index, and whether that index equals
            // the stored [4]; the default "-1" marks none.
            for (var i = 0; i < EquipmentFrom.GetEMQuantity((int)m_nowPage); i++)
            {
                m_EqItem[i].SetEMList((int)m_nowPage, i, int.Parse(HeroForm.m_EM1xx[4]) == i);
            }

            // The summary shows a localized text, the slot's total from EquipmentFrom and "%";
            // only page 0 puts "+" between text and number.
            m_AllAby.text = TextLocalization.Language.text("cohtap032") + "+" + EquipmentFrom.GetAllDamage() + "%";
        }
        else if (m_nowPage == NowEmPage.Em2xx)
        {
            for (var i = 0; i < EquipmentFrom.GetEMQuantity((int)m_nowPage); i++)
            {
                m_EqItem[i].SetEMList((int)m_nowPage, i, int.Parse(HeroForm.m_EM2xx[4]) == i);
            }

            m_AllAby.text = TextLocalization.Language.text("cohtap127") + EquipmentFrom.GetCrityDamage() + "%";
        }
        else if (m_nowPage == NowEmPage.Em3xx)
        {
            for (var i = 0; i < EquipmentFrom.GetEMQuantity((int)m_nowPage); i++)
            {
                m_EqItem[i].SetEMList((int)m_nowPage, i, int.Parse(HeroForm.m_EM3xx[4]) == i);
            }

            m_AllAby.text = TextLocalization.Language.text("cohtap126") + EquipmentFrom.GetAddCoin() + "%";
        }
        else if (m_nowPage == NowEmPage.Em4xx)
        {
            for (var i = 0; i < EquipmentFrom.GetEMQuantity((int)m_nowPage); i++)
            {
                m_EqItem[i].SetEMList((int)m_nowPage, i, int.Parse(HeroForm.m_EM4xx[4]) == i);
            }

            m_AllAby.text = TextLocalization.Language.text("cohtap118") + EquipmentFrom.GetMoneyCoin() + "%";
        }
        else if (m_nowPage == NowEmPage.Em5xx)
        {
            for (var i = 0; i < EquipmentFrom.GetEMQuantity((int)m_nowPage); i++)
            {
                m_EqItem[i].SetEMList((int)m_nowPage, i, int.Parse(HeroForm.m_EM5xx[4]) == i);
            }

            m_AllAby.text = TextLocalization.Language.text("cohtap123") + EquipmentFrom.GetCrity() + "%";
        }
        else if (m_nowPage == NowEmPage.Em6xx)
        {
            for (var i = 0; i < EquipmentFrom.GetEMQuantity((int)m_nowPage); i++)
            {
                m_EqItem[i].SetEMList((int)m_nowPage, i, int.Parse(HeroForm.m_EM6xx[4]) == i);
            }

            m_AllAby.text = TextLocalization.Language.text("cohtap125") + EquipmentFrom.GetTouchDamage() + "%";
        }

        // Hides the loading indicator on every call, whether or not OnEqClick showed it.
        Loading.Hide();
    }

    /// <summary>
    /// Builds one comma-separated text of three player stat counts, each after its localized label,
    /// and passes it with a localized title and caption to the game server's share call.
    /// </summary>
    private void OnFBShare(GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        StringBuilder _value = new StringBuilder();
        _value.Append(TextLocalization.Language.text("EMtxt002") + ":" + ZallaDexLogin.GameServer.playerStats["NormalWP"].AsInt);
        _value.Append(",");
        _value.Append(TextLocalization.Language.text("EMtxt003") + ":" + ZallaDexLogin.GameServer.playerStats["RareWP"].AsInt);
        _value.Append(",");
        _value.Append(TextLocalization.Language.text("EMtxt004") + ":" + ZallaDexLogin.GameServer.playerStats["LegendWP"].AsInt);
        ZallaDexLogin.GameServer.shareToFB("http://www.game.example/Qrcode/p3biTap.php", TextLocalization.Language.text("shareTitle"),
            TextLocalization.Language.text("shareCaption"), _value.ToString(),
            "http://www.game.example/p3btap128x128.jpg");
    }

    /// <summary>
    /// Maps an item level to a frame sprite: 0 and 1 give "PICCmn53", 2 gives "PICCmn52", and any
    /// other value, including negatives and 3 or more, falls through to "PICCmn51".
    /// </summary>
    public string GetFrameSprite(int i_EMlevel)
    {
        if (i_EMlevel == 0 || i_EMlevel == 1)
        {
            return "PICCmn53";
        }

        if (i_EMlevel == 2)
        {
            return "PICCmn52";
        }

        return "PICCmn51";
    }
}
