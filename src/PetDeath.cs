/*
 * Shows a revival panel for pets that have died, with one row per pet, and offers to revive them
 * all for a gem price. OpenUI takes a list whose first entry is a localization key for the name
 * label and whose later entries are pet indices. It fills the rows, prices the batch from the
 * summed respawn times and shows the panel. The button handler pays, revives every listed pet and
 * sets m_isRT before hiding the panel. OnDisable then clears the shared list, destroys the cloned
 * rows and, if nothing was bought, passes the longest respawn time to PetTip.
 */
using UnityEngine;
using System.Collections;

public class PetDeath : MonoBehaviour
{
    public PetDeathList     m_List;         // リスト
    public UILabel          m_BakemonoName; // 名前
    public GameObject       m_Btn;          // ボタン
    public UILabel          m_GemTxt;       // コストtxt
    public float            m_rowHeight;    // リスト表示高さ
    public UISprite         m_Arrow;        // 矢印

    private int m_GemValue;                 // ジェム
    private ArrayList       m_PetDeathList; //　オブジェクトリスト
    private bool            m_isRT;         // 転生したか
    /// <summary>
    /// Longest respawn time among the listed pets, in seconds; it is passed to PetTip when the
    /// panel closes without a purchase.
    /// </summary>
    private int             m_MaxRT;        // 最大値

    /// <summary>
    /// One row per pet, indexed like the incoming list; slot 0 stays empty because entry 0 is the
    /// name key, and slot 1 is the template m_List itself.
    /// </summary>
    private PetDeathList[]  m_Lists;        // リスト

    // 初期設定
    void Awake () {
        UIEventListener.Get(m_Btn).onClick = OnBuyPetRt;
    }

    /// <summary>
    /// 敗者復活デフォを開く
    /// </summary>
    /// <param name="i_DeathCount">敗者数</param>
    /// <param name="i_DeathList">敗者リスト</param>
    public void OpenUI(int i_DeathCount, ArrayList i_DeathList)
    {
        // ペットリストをキープー
        m_PetDeathList = i_DeathList;
        m_isRT = false;

        m_BakemonoName.text = TextLocalization.Language.text("cohtap104").Replace("[XX]", TextLocalization.Language.text(i_DeathList[0].ToString()));
        // サイズを変える
        m_Lists = new PetDeathList[i_DeathCount];

        // 生き返さなかった時間の合計保存
        int _Sum = 0;

        // 矢印表示判定
        if (i_DeathCount > 2)
        {
            // More than one pet row will be shown, so the arrow appears.
            m_Arrow.SetActive(true);
        }
        else
        {
            m_Arrow.SetActive(false);
        }
        // 表示
        for (int i = 1; i < i_DeathCount; i++)
        {
            if (i == 1)
            {
                m_Lists[1] = m_List;
                m_Lists[1].SetList((int)i_DeathList[1]);

                // Pet index n respawns after (n + 1) * 900 seconds; for example, index 3 adds
                // 3600.
                _Sum += ((int)i_DeathList[1] + 1) * 900;
                m_MaxRT = ((int)i_DeathList[1] + 1) * 900;
            }
            else
            {
                m_Lists[i] = Instantiate(m_List);
                m_Lists[i].transform.parent = m_List.transform.parent;
                m_Lists[i].transform.localScale = m_List.transform.localScale;
                // Row i is placed i - 1 row heights below the template row.
                m_Lists[i].transform.localPosition = m_List.transform.localPosition + Vector3.up * m_rowHeight * (-i+1);

                m_Lists[i].SetList((int)i_DeathList[i]);

                _Sum += ((int)i_DeathList[i] + 1) * 900;
                m_MaxRT = (m_MaxRT < ((int)i_DeathList[i] + 1) * 900) ? ((int)i_DeathList[i] + 1) * 900 : m_MaxRT;
            }
        }
       // The price grows with the log of the total time: pets 0 and 3 give 900 + 3600 = 4500,
       // log10 is about 3.65, so the price is 36 gems after truncation.
       m_GemValue = (int)(10 * Mathf.Log10(_Sum));
       m_GemTxt.text = m_GemValue.ToString();
        gameObject.SetActive(true);

        // 矢印点滅
        if (i_DeathCount > 2)
        {
           StartCoroutine(Arrowkirakira());
        }
    }

    /// <summary>
    /// 矢印点滅コルーチン
    /// </summary>
    IEnumerator Arrowkirakira()
    {
        while (true)
        {
            // Flips the arrow every 0.7 seconds; the loop ends only when the coroutine stops, as
            // happens when this object is deactivated.
            bool _active = (m_Arrow.gameObject.activeSelf) ? false : true;
            m_Arrow.SetActive(_active);
            yield return new WaitForSeconds(0.7f);
        }
    }

    /// <summary>
    /// 大量転生ボタン
    /// </summary>
    private void OnBuyPetRt(GameObject go)
    {
        if(PXSave.canAfford(new ItemCost(InGameCurrency.gem, m_GemValue)))
        {
            for(int i = 1; i < m_Lists.Length; i++)
            {
                PxTapGameControl.instance.m_Pet[(int)m_PetDeathList[i]].OpenPet(4);
            }
            PXSave.pay(InGameCurrency.gem, m_GemValue);
            ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.spend, "gem", m_GemValue), PxTapGameControl.instance.UpdateUI);
            // This must be set before SetActive(false), which runs OnDisable at once and would
            // otherwise show the tip.
            m_isRT = true;
            gameObject.SetActive(false);
        }
        else
        {
            TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
        }
    }

    /// <summary>
    /// 非表示時の後処理
    /// </summary>
    private void OnDisable()
    {
        // OpenUI kept the caller's ArrayList by reference, so this also empties the caller's list.
        m_PetDeathList.Clear();

        // 複製したリストを破棄
        if(m_Lists != null && m_Lists.Length > 1)
        {
            for (int i = 1; i < m_Lists.Length; i++)
            {
                // Slot 1 is the template and is kept for reuse; only the clones are destroyed.
                if (i == 1) continue;
                m_Lists[i].Hide();
            }
        }
        // 転生しないならヒント表示
        if(m_isRT != true)
        {
            PxTapGameControl.instance.PetTip(m_MaxRT);
        }
    }
}
