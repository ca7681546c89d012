/*
 * Plays the reveal of equipment drawn from a box. SetBoxEM resets the item slots and starts the
 * ShowEM coroutine. ShowEM shows each item in turn at the centre with a rank effect, then moves it
 * to its grid cell and adds a level-up effect for owned items above level 1. A stop button sets a
 * flag that cuts short only the current item's effect wait. Item details can be tapped open once
 * the whole reveal has ended.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EarnEquipment : MonoBehaviour
{
    public EquipmentItem[] m_Item;
    enum AnimationState
    {
        isPlay,
        theEnd,
    }
    public UILabel m_title;
    AnimationState m_PlayState;
    public EquipmentInfo m_EmInfo;
    public GameObject m_StopUI;
    /// <summary>
    /// Set by OnStop and cleared only by CallBack, which runs while an item's effect wait is in
    /// progress.
    /// </summary>
    bool m_isStop = false;
    GFX m_EranEffect;
    /// <summary>
    /// One level-up effect slot per item position, so at most 12 items can be revealed.
    /// </summary>
    GFXS[] m_EmLevelUp = new GFXS[12];
    /// <summary>
    /// i_Count must not exceed m_Item.Length or 12; the title replaces [X] with the count.
    /// </summary>
    public void SetBoxEM(int i_Count)
    {
        UIEventListener.Get(m_StopUI).onClick = OnStop;
        m_StopUI.SetActive(true);
        m_EmInfo.Close();
        gameObject.SetActive(true);
        for (int i = 0; i < m_Item.Length; i++)
        {
            UIEventListener.Get(m_Item[i].gameObject).onClick     = OnClick;
            m_Item[i].CloseUI();
        }
        m_title.text = TextLocalization.Language.text("EMtxt014").Replace("[X]",i_Count.ToString());
        m_PlayState = AnimationState.isPlay;
        StartCoroutine(ShowEM(i_Count));
    }
    void OnStop(GameObject go)
    {
        m_isStop = true;
    }
    void OnClick(GameObject i_Item)
    {
        // Taps are ignored until ShowEM finishes and sets theEnd.
        if (m_PlayState ==AnimationState.isPlay)
        {
            return;
        }
        // The details panel sits 95 units below the tapped item and snaps to x of -150, 0 or 150
        // by side; an item at (-180, 85) puts it at (-150, -10).
        Vector3 i_Position;
        if (i_Item.transform.localPosition.x < 0)
        {
			i_Position = new Vector3(-150, i_Item.transform.localPosition.y - 95, 0);
        }
        else if (i_Item.transform.localPosition.x == 0)
        {
			i_Position = new Vector3(0, i_Item.transform.localPosition.y - 95, 0);
        }
        else
        {
			i_Position = new Vector3(150, i_Item.transform.localPosition.y - 95, 0);
        }
        m_EmInfo.ShowInfo(i_Position,i_Item.GetComponent<EquipmentItem>().m_Equipment.spriteName);
    }
    IEnumerator ShowEM(int i_Max)
    {
        int x = 0;
        while (x < i_Max)
        {
            m_Item[x].transform.localPosition = new Vector3(0, 0, 0);
            m_Item[x].transform.localScale = new Vector3(1.2f,1.2f,1.2f);
            m_Item[x].OpenUI();
            // The rank sprite picks the reveal effect; other ranks get none and wait only 0.1
            // seconds.
            switch (m_Item[x].m_FromUI.spriteName)
            {
                case "PICCmn51":
                    m_EranEffect = ObjectPool.instance.GetObj<GFX>("EMEranS");
                    m_EranEffect.Setup(m_Item[x].transform.position);
                    break;

                case "PICCmn52":
                    m_EranEffect = ObjectPool.instance.GetObj<GFX>("EMEranA");
                    m_EranEffect.Setup(m_Item[x].transform.position);
                    break;
                default:    
                    m_EranEffect = null;
                    break;
            }
            float i_time = 0.1f;
            if(m_EranEffect != null)
            {
                i_time = m_EranEffect.lifeTime;
            }

            while(i_time > 0)
            {
                // Stopping snaps the item into place at once, but the half-second pause below
                // still runs.
                if (m_isStop)
                {
                    CallBack(x);
                    break;
                }
                i_time -= Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }
            m_Item[x].transform.localPosition = SetPosition(x);
            m_Item[x].transform.localScale = new Vector3(1f, 1f, 1f);
            yield return new WaitForSeconds(0.5f);

            m_Item[x].transform.localPosition = SetPosition(x);
            m_Item[x].transform.localScale = new Vector3(1f, 1f, 1f);
            // The first character of the sprite name must be a digit; "3" selects group 2 in the
            // owned-equipment table.
            int _idx = int.Parse(m_Item[x].m_Equipment.spriteName.Substring(0, 1)) - 1;
            for (int i = 0; i < EquipmentFrom.GetEMQuantity(_idx); i++)
            {
                if (EquipmentFrom.GetEMHave(_idx, i, (int)EquipmentHave.name) == m_Item[x].m_Equipment.spriteName)
                {
                    // Only the first owned entry with a matching name is checked; a level above 1
                    // adds the effect in this item's slot.
                    if (int.Parse(EquipmentFrom.GetEMHave(_idx, i, (int)EquipmentHave.level)) > 1)
                    {
                        m_EmLevelUp[x] = ObjectPool.instance.GetObj<GFXS>("EmLevelUP");
                        m_EmLevelUp[x].SetOpen(m_Item[x].transform.position);

                    }
                    break;
                }
            }
            x++;
        }
        m_PlayState = AnimationState.theEnd;
        m_StopUI.SetActive(false);
    }
    /// <summary>
    /// Clears the stop flag so that the next item plays its effect normally, and moves the current
    /// effect off to (0, -100).
    /// </summary>
    void CallBack(int _x)
    {
        m_isStop = false;
        m_Item[_x].transform.localPosition = SetPosition(_x);
        m_Item[_x].transform.localScale = new Vector3(1f, 1f, 1f);
        if(m_EranEffect != null)
            m_EranEffect.transform.position = new Vector3(0, -100, 0);
        int _idx = int.Parse(m_Item[_x].m_Equipment.spriteName.Substring(0, 1)) - 1;
    }


    void OnDisable()
    {
        // Closes any level-up effects still showing when the reveal panel is hidden.
        for (int i = 0; i < m_EmLevelUp.Length; i++)
        {
            if (m_EmLevelUp[i] != null&&m_EmLevelUp[i].gameObject.activeInHierarchy)
            {
                m_EmLevelUp[i].SetClose();
            }
        }
    }
    private Vector3 SetPosition(int i_number)
    {
        // Lays out a three-column, four-row grid with columns at x -180, 0 and 180 and rows at y
        // 255, 85, -85 and -255; index 4 gives (0, 85), and 11 or above falls to the last cell.
        switch (i_number)
        {
            case 0:
                return new Vector3(-180,255,0);
            case 1:
                return new Vector3(0, 255, 0);
            case 2:
                return new Vector3(180, 255, 0);
            case 3:
                return new Vector3(-180, 85, 0);
            case 4:
                return new Vector3(0, 85, 0);
            case 5:
                return new Vector3(180, 85, 0);
            case 6:
                return new Vector3(-180, -85, 0);
            case 7:
                return new Vector3(0, -85, 0);
            case 8:
                return new Vector3(180, -85, 0);
            case 9:
                return new Vector3(-180, -255, 0);
            case 10:
                return new Vector3(0, -255, 0);
            default :
                return new Vector3(180, -255, 0);
        }
    }
}
