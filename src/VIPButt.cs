/*
 * Shows the first VIP trophy's reward amount and progress, and enables its collect button only
 * when the trophy is achieved but not yet collected. Start does the first fill and sets started;
 * after that, every enable repeats the fill through Refresh. Collect sends the trophy name to the
 * game server. On success, OnCollect lowers the vip counter, marks the trophy collected, grants a
 * currency or announces an item, and refreshes. A save runs whether or not the request succeeded.
 */
using UnityEngine;
using System;

public class VIPButt : MonoBehaviour {

    public UILabel Value;
    public UILabel Progress;
    public GameObject Btn;
    public UILabel ButtonTxt;
    /// <summary>
    /// Set once Start has run, so every later enable refreshes the button.
    /// </summary>
    bool started = false;

    void Start()
    {
        // There are three states. Collected shows the collected text with a grey, unclickable
        // button. Achieved shows progress with a white, clickable button. Any other state shows
        // progress with a grey, unclickable button.
        Value.text = NewAtvice.VIPTrophy[0].reward.amount.ToString();

        if (NewAtvice.VIPTrophy[0].collected)
        {
            Progress.text = TextLocalization.Language.text("collected");
            Btn.GetComponent<UISprite>().color = Color.gray;
            ButtonTxt.color = Color.gray;
            Btn.GetComponent<BoxCollider>().enabled = false;
        }
        else if (NewAtvice.VIPTrophy[0].achieved)
        {
            Progress.text = NewAtvice.VIPTrophy[0].progress;
            Btn.GetComponent<UISprite>().color = Color.white;
            ButtonTxt.color = Color.white;
            Btn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            Progress.text = NewAtvice.VIPTrophy[0].progress;
            Btn.GetComponent<UISprite>().color = Color.gray;
            ButtonTxt.color = Color.gray;
            Btn.GetComponent<BoxCollider>().enabled = false;
        }
        started = true;
    }

    void Refresh()
    {
        Value.text =NewAtvice.VIPTrophy[0].reward.amount.ToString();

        if (NewAtvice.VIPTrophy[0].collected)
        {
            Progress.text = TextLocalization.Language.text("collected");
            Btn.GetComponent<UISprite>().color = Color.gray;
            ButtonTxt.color = Color.gray;
            Btn.GetComponent<BoxCollider>().enabled = false;
        }
        else if (NewAtvice.VIPTrophy[0].achieved)
        {
            Progress.text = NewAtvice.VIPTrophy[0].progress;
            Btn.GetComponent<UISprite>().color = Color.white;
            ButtonTxt.color = Color.white;
            Btn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            Progress.text = NewAtvice.VIPTrophy[0].progress;
            Btn.GetComponent<UISprite>().color = Color.gray;
            ButtonTxt.color = Color.gray;
            Btn.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void OnDisable()
    {
        // Hides any tooltip still open when this button is disabled.
        UITooltip.Hide();
    }

    void OnEnable()
    {
        // The first enable comes before Start, so no refresh runs then and Start does the first
        // fill instead.
        if (started)
        {
            Refresh();
        }
    }

    public void Collect()
    {
        // The wait indicator stays up until OnCollect calls Loading.Hide.
        Loading.WaitShow();
        ZallaDexLogin.GameServer.dailyQuery(NewAtvice.VIPTrophy[0].TrophyName, OnCollect);
        
    }

    /// <summary>
    /// The server's vip counter is reduced only when the collect succeeds.
    /// </summary>
    void OnCollect(string error, string message)
    {
        Loading.Hide();
        // On an error the trophy stays uncollected and the button is unchanged, so it can be
        // pressed again; only the save runs.
        if (error == null)
        {
            ZallaDexLogin.GameServer.Achieve["vip"].AsDouble -= 1;
            NewAtvice.VIPTrophy[0].collected = true;
            ZallaDexLogin.Reward r = NewAtvice.VIPTrophy[0].reward;
            DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Get");

            if (r.rewardType == 0)
            {
                // Only currency rewards are added through PXSave here; item rewards only produce a
                // notice.
                PXSave.earnCurrency((InGameCurrency)r.rewardEnum, r.amount);

                if (r.rewardEnum == 0)
                {
                    TextEffect.Notice(TextLocalization.Language.text("earn") + ' ' + r.amount.ToString("N0") + ' ' + TextLocalization.Language.text(CheckinTab.currencyString[r.rewardEnum]));
                }
                else
                {
                    TextEffect.Notice(TextLocalization.Language.text("earn") + ' ' + r.amount.ToString("N0") + ' ' + TextLocalization.Language.text(CheckinTab.currencyString[r.rewardEnum]));
                }
            }
            else
            {
                // An NGUI color tag comes before the item name, so the name is drawn in that
                // color.
                TextEffect.Notice(TextLocalization.Language.text("earn") + " [0000D4]" + TextLocalization.Language.text(r.item));
            }
            Refresh();
        }
        // Saves after both success and failure.
        PXSave.save(true);
    }
}
