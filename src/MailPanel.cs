/*
 * Shows one mail and handles its actions: deleting it, opening its link, or collecting its
 * attachment. setup reads the mail at an index in GameServer.Mail and fills the body, attachment
 * and button states. It keeps the mail id and reward for the later server callbacks. collectReward
 * sends a collect request, and OnRewardCollected applies the reward locally, with some item ids
 * needing a second item query. A loading overlay stays up until the last callback for that reward
 * ends.
 */
using UnityEngine;
using ZallaDexLogin;
using System.Text;
using DarkTonic.MasterAudio;

public class MailPanel : MonoBehaviour {

    public MailController mailController;
    public UILabel mailbodyLabel;
    public GameObject attachment;
    public UILabel attachmentLabel;
    public UIButton collectButton;
    public UILabel collectLabel;
    public GameObject delButton;
    public ButtonURL urlButton;
    public GameObject mailBoxPanel;

    int mailID;
    /// <summary>
    /// Copy of the open mail's attachment, kept so callbacks after setup can apply it.
    /// </summary>
    ClientReward reward;
    bool collecting = false;

    void Start() {
        turnBlank();
    }

    /// <summary>
    /// Resets the panel to an empty view, used at start and after a delete.
    /// </summary>
    void turnBlank() {
        attachment.SetActive(false);
        urlButton.gameObject.SetActive(false);
        mailbodyLabel.text = " ";
        delButton.SetActive(false);
    }

    public void setup(int index) {
        mailID = GameServer.Mail[index].mid;
        if (GameServer.Mail[index].isRead == false) {
            // Marks an unread mail as read on the server. Its callback does nothing.
            GameServer.updateMail(mailID, MailAction.SetRead, OnMailUpdated);
        }
        collecting = false;

        StringBuilder body = new StringBuilder();
        // Only the part of the sender before the first '|' is shown. The date must have at least
        // 10 characters, since its first 10 are taken.
        body.Append(TextLocalization.Language.text("sender")).Append(": ").Append(GameServer.Mail[index].sender.Split('|')[0]).Append('\n');
        body.Append(TextLocalization.Language.text("subject")).Append(": ").Append(GameServer.Mail[index].subject).Append('\n');
        body.Append(TextLocalization.Language.text("date")).Append(": ").Append(GameServer.Mail[index].date.Substring(0, 10)).Append('\n').Append('\n');
        body.Append(GameServer.Mail[index].message);
        mailbodyLabel.text = body.ToString();

        // A negative rewardType means the mail has no attachment, so it offers the link button, if
        // a URL is set, and allows deletion at once.
        if (GameServer.Mail[index].reward.rewardType < 0) {
            attachment.SetActive(false);
            if (GameServer.Mail[index].url != null && GameServer.Mail[index].url.Length > 0) {
                urlButton.gameObject.SetActive(true);
                urlButton.URL = GameServer.Mail[index].url;
            }
            else {
                urlButton.gameObject.SetActive(false);
            }

            delButton.SetActive(true);
        }
        else {
            urlButton.gameObject.SetActive(false);
            reward.type = (RewardType)GameServer.Mail[index].reward.rewardType;
            reward.rewardEnum = GameServer.Mail[index].reward.rewardEnum;
            reward.rewardString = GameServer.Mail[index].reward.item;
            reward.amount = GameServer.Mail[index].reward.amount;
            body = new StringBuilder();
            body.Append(TextLocalization.Language.text("attach")).Append(":\n");
            if (reward.type == RewardType.item || reward.type == RewardType.pet) {
                body.Append(TextLocalization.Language.text(reward.rewardString));
                if (reward.amount > 1) {
                    body.Append(" x").Append(reward.amount);
                }
            }
            else if (reward.type == RewardType.currency) {
                // Currency names come from the enum name. For enum value 0 the amount is formatted
                // with group separators, so 12345 becomes "12,345" under the current culture.
                // Other values show plain digits.
                body.Append(TextLocalization.Language.text(((InGameCurrency)reward.rewardEnum).ToString())).Append(' ') .Append(reward.rewardEnum == 0 ? reward.amount.ToString("N0") : reward.amount.ToString());
            }

            attachmentLabel.text = body.ToString();

            // Deletion is offered only once the attachment has been collected. This keeps an
            // uncollected reward from being deleted.
            if (GameServer.Mail[index].isCollected == false) {
                delButton.SetActive(false);
                collectButton.SetState(UIButtonColor.State.Normal, true);
                collectButton.collider.enabled = true;
                collectLabel.text = TextLocalization.Language.text("collect");
            }
            else {
                delButton.SetActive(true);
                collectButton.SetState(UIButtonColor.State.Disabled, true);
                collectLabel.text = TextLocalization.Language.text("collected");
                collectButton.collider.enabled = false;
            }

            attachment.SetActive(true);
        }
    }

    public void deleteMail() {
        ConfirmationWindow.Create(TextLocalization.Language.text("confirmDel"), OnConfirmDelete);
    }

    private void OnConfirmDelete(bool result) {
        if (result) {
            GameServer.updateMail(mailID, MailAction.Delete, OnMailUpdated);
            turnBlank();
            // Rebuilds the list at once from GameServer.Mail as it stands when the delete request
            // is sent.
            mailController.OnEnable();
        }
    }

    void OnMailUpdated(string error, string message) {
    }

    public void collectReward() {

        // Blocks repeat taps while a request is pending; the flag stays set until setup opens a
        // mail again, or the server answers an error.
        if (collecting == true) {
            return;
        }
        collecting = true;
        // The overlay is hidden in OnRewardCollected, or in the item callbacks for items 8, 9 and
        // 10.
        Loading.WaitShow();
        GameServer.updateMail(mailID, MailAction.CollectAttachment, OnRewardCollected);
        
    }

    void OnRewardCollected(string error, string message) {
        // On success the collect button is locked first, and then the reward is applied according
        // to its type.
        if (error == null) {
            collectButton.SetState(UIButtonColor.State.Disabled, true);
            collectLabel.text = TextLocalization.Language.text("collected");
            collectButton.collider.enabled = false;
            if (reward.type == RewardType.currency) {
                // Currency is granted through the reward's own collect call, with no further
                // server request.
                reward.collect();
                Loading.Hide();
            }
            // Nothing is granted here for a pet, so nothing waits on it.
            if (reward.type == RewardType.pet) {
                Loading.Hide();
            }
            if (reward.type == RewardType.item) {
                // Item rewards must carry a numeric id string. Otherwise int.Parse throws, and the
                // sound, delete button and save below are skipped.
                int itemId = int.Parse(reward.rewardString);
                switch (itemId) {
                    case 8://goldenpick free
                        // Items 8, 9 and 10 are used up through a second server query. Their
                        // effect is applied in the matching CheckItem callback, which also hides
                        // the overlay.
                        GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.rewardString, (int)reward.amount), CheckItem08Server);
                        break;
                    case 9://資源加速
                        GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.rewardString, (int)reward.amount), CheckItem09Server);
                        break;
                    case 10://隨從進化
                        GameServer.itemQuery(new ItemQuery(ItemAction.use, reward.rewardString, (int)reward.amount), CheckItem10Server);
                        break;
                    case 11://神器打龍
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemPetUPWeapon += (int)reward.amount;
                        // Turning the button off and on again runs its OnDisable and OnEnable,
                        // which refreshes it after the count change.
                        PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(false);
                        PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(true);
                        break;
                    case 101://圖鑑活動點數
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem01 += (int)reward.amount;
                        break;
                    case 111://圖鑑活動點數
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem02 += (int)reward.amount;
                        break;
                    case 121://圖鑑活動點數
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem03 += (int)reward.amount;
                        break;
                    case 131://圖鑑活動點數
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem04 += (int)reward.amount;
                        break;
                    case 141://圖鑑活動點數
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem05 += (int)reward.amount;
                        break;
                    case 151://圖鑑活動點數
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem06 += (int)reward.amount;
                        break;
                    

                    default:
                        Loading.Hide();
                        break;
                }
                TextEffect.Notice(TextLocalization.Language.text("earn") + " [0080DD]" + TextLocalization.Language.text(reward.rewardString) + "[-]");

            }
            //播放按鈕音效
            MasterAudio.PlaySoundAndForget("Get");
            delButton.SetActive(true);
            // Refreshes the game UI and saves, so the granted reward persists.
            PxTapGameControl.instance.UIUpdateNOW();
            PXSave.save(true);//存檔
        }
        else {
            Loading.Hide();
            // Clears the flag only on error, so the player can retry. On success it stays set,
            // blocking a second collect.
            collecting = false;
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
        }
    }//RewardCollected

    void CheckItem10Server(string err, string message) {
        Loading.Hide();
        if (err != null) {
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame")); return;
        }

        // Shows the evolution screen with the attachment's amount.
        PxTapGameControl.instance.ShowPetUP((int)reward.amount);
    }

    void CheckItem09Server(string err, string message) {
        Loading.Hide();
        if (err != null) {
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame")); return;
        }
        System.DateTime cTime = GameServer.ServerTime;
        // Turns on double rewards until 24 hours after the server's current time.
        PxTapGameControl.instance.m_DoubleRewardsOverTime = cTime.AddHours(24);
        PxTapGameControl.instance.m_DoubleRewards = true;
    }

    void CheckItem08Server(string err, string message) {
        Loading.Hide();
        if (err != null) {
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame")); return;
        }
        // The integer overload of Range excludes the upper bound, so the roll is 0 to 4 and picks
        // one of the five cases below. Case 4 adds to m_CashItem06.
        int itemIndex = UnityEngine.Random.Range(0, 5);
        switch (itemIndex) {
            case 0:
                PxTapGameControl.instance.m_CashItem01 += 1;
                break;
            case 1:
                PxTapGameControl.instance.m_CashItem02 += 1;
                break;
            case 2:
                PxTapGameControl.instance.m_CashItem03 += 1;
                break;
            case 3:
                PxTapGameControl.instance.m_CashItem04 += 1;
                break;
            case 4:
                PxTapGameControl.instance.m_CashItem06 += 1;
                break;

        }
    }


}
