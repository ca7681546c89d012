/*
 * Fills one daily boss trophy button from DailyBossTask.Trophy at the given index: the localized
 * title, the quantity text, the reward sprite, the CheckinButt setup, and the On or Off state.
 */
using UnityEngine;

public class TrophyBossButt : MonoBehaviour {

    public UILabel Title;
    public CheckinButt Btn;
    public GameObject On;
    public GameObject Off;

    int Idx;
    string IdxName;

    public void SetTrophy(int i_idx)
    {
        Idx = i_idx;
        IdxName = DailyBossTask.Trophy[Idx].TrophyName;
        Title.text = TextLocalization.Language.text(IdxName);

        // Amounts under 2 are shown as x1; larger amounts are formatted by ACValue.SetString.
        if (DailyBossTask.Trophy[Idx].reward.amount < 2)
        {
            Btn.qtyLabel.text = 'x' + "1"; 
        }
        else if (DailyBossTask.Trophy[Idx].reward.rewardType == 0 && DailyBossTask.Trophy[Idx].reward.rewardEnum == 0)
        {
             Btn.qtyLabel.text = 'x' + ACValue.instance.SetString(DailyBossTask.Trophy[Idx].reward.amount); 
        }
        else
        {
             Btn.qtyLabel.text = 'x' + ACValue.instance.SetString(DailyBossTask.Trophy[Idx].reward.amount); 
        }

        // rewardType 0 is a currency chosen by rewardEnum; any other type is an item looked up by
        // reward.item.
        if (DailyBossTask.Trophy[Idx].reward.rewardType == 0)
        {
            NguiUtil.SetSprite(Btn.itemSprite, CheckinTab.dailyBosscurrencySpriteInfo[DailyBossTask.Trophy[Idx].reward.rewardEnum]);

            Btn.Setup(CheckinTab.currencyString[DailyBossTask.Trophy[Idx].reward.rewardEnum], -1);
        }
        else
        {
            NguiUtil.SetSprite(Btn.itemSprite, CheckinTab.dailyBossItemSpriteInfo[DailyBossTask.Trophy[Idx].reward.item]);
            Btn.Setup(DailyBossTask.Trophy[Idx].reward.item, -1);
        }

        // Trophies with an index below PXSave.instance.DailyBoss count as collected and show the
        // collected text in place of the quantity. Achieved trophies show On and keep their
        // quantity; all others show Off.
        if (Idx < PXSave.instance.DailyBoss)
        {
            Btn.qtyLabel.text = TextLocalization.Language.text("collected");
            On.SetActive(true);
            Off.SetActive(false);
        }
        else if (DailyBossTask.Trophy[Idx].achieved)
        {
            On.SetActive(true);
            Off.SetActive(false);
        }
        else
        {
            On.SetActive(false);
            Off.SetActive(true);
        }
    }
}
