/*
 * Runs the 28-day check-in panel. On enable it works out the current day from the server's
 * check-in row, ticks the days already claimed, and fills each button's sprite, quantity and
 * tooltip from the server's CheckinList. It claims today at once when a check-in is still open.
 * Collect sends the check-in to the server; OnCheckin then grants the day's reward, either as
 * currency saved locally or as an item, and items 8, 9 and 10 go through a second server item
 * query whose callback finishes the grant. After a successful claim the save is written and
 * OnEnable runs again to redraw the panel.
 */
using UnityEngine;

public class CheckinTab : MonoBehaviour {
	/// <summary>
	/// When true at OnDisable, closing the panel calls PXHUD.instance.FinishCheckin, after which
	/// OnDisable resets it to false.
	/// </summary>
	public static bool firstOpen=false;
	/// <summary>
	/// Set in Awake; CheckinButt reaches Collect through it, so the most recently awoken CheckinTab
	/// receives every button's release.
	/// </summary>
	public static CheckinTab instance;
	/// <summary>
	/// One button per day; OnEnable reads CheckinList with the same index, so CheckinList must hold
	/// at least as many entries as this array.
	/// </summary>
	public CheckinButt[] buttons=new CheckinButt[28];
	public UILabel dayLabel;
	
	/// <summary>
	/// Sprite per currency reward, keyed by rewardEnum; OnEnable looks up every rewardType 0 entry
	/// here, so an enum outside the keys 0, 1, 2, 6 and 7 throws KeyNotFoundException.
	/// </summary>
	static public System.Collections.Generic.Dictionary<int,SpriteInfo> currencySpriteInfo=new System.Collections.Generic.Dictionary<int, SpriteInfo> (){
		{0,new SpriteInfo("IT0001",70,91)},//coin
		{1,new SpriteInfo("IT0003",100,81)},//credit
		{2,new SpriteInfo("IT0004",90,73)},//gem
		{6,new SpriteInfo("IT3068",60, 89)},
		{7,new SpriteInfo("IT3002",90, 72)}
	};
	static public System.Collections.Generic.Dictionary<int,SpriteInfo> achieveSpriteInfo=new System.Collections.Generic.Dictionary<int, SpriteInfo> (){
		{0,new SpriteInfo("IT0001",24,31)},//coin
		{1,new SpriteInfo("IT0003",24,35)},//credit
		{2,new SpriteInfo("IT0004",38,31)},//gem
		{6,new SpriteInfo("IT3068",24, 35)},
		{7,new SpriteInfo("IT3002",44, 35)}
	};
	static public System.Collections.Generic.Dictionary<int,SpriteInfo> dailyBosscurrencySpriteInfo=new System.Collections.Generic.Dictionary<int, SpriteInfo> (){
		{0,new SpriteInfo("IT0001",50, 65)},//coin
		{1,new SpriteInfo("IT0003",70, 70)},//credit
		{2,new SpriteInfo("IT0004",70, 57)},//gem
		{6,new SpriteInfo("IT3068",50, 74)},
		{7,new SpriteInfo("IT3002", 70, 56)}
	};
	/// <summary>
	/// Keyed by the reward's item string, not a number; OnEnable uses it for any rewardType other
	/// than 0, so the item text must match a key exactly, e.g. "8" and not "08".
	/// </summary>
	static public System.Collections.Generic.Dictionary<string,SpriteInfo> itemSpriteInfo=new System.Collections.Generic.Dictionary<string,SpriteInfo>(){
		{"8",new SpriteInfo("IT4007",70, 91)},//再來一串物品 
		{"9",new SpriteInfo("IT5001",100, 100)},//二倍物品
		{"10",new SpriteInfo("IT5002",65, 70)},
		{"11",new SpriteInfo("IT5003",75, 81)},//提升法寶能力
		{"101",new SpriteInfo("Comm1",120, 87)},//補充液
		{"111",new SpriteInfo("CHS035",70, 70)},//免費轉蛋卷
		{"121",new SpriteInfo("CHS032",70, 70)},//抽獎轉蛋卷
		{"131",new SpriteInfo("CHS045",70, 70)},//戰力增幅藥
	   };
	static public System.Collections.Generic.Dictionary<string,SpriteInfo> dailyBossItemSpriteInfo=new System.Collections.Generic.Dictionary<string,SpriteInfo>(){
		{"8",new SpriteInfo("IT4007",80,80)},//再來一串物品 
		{"9",new SpriteInfo("IT5001",80,80)},//二倍物品
		{"10",new SpriteInfo("IT5002",75, 80)},
		{"11",new SpriteInfo("IT5003",75, 81)},//提升法寶能力
		{"101",new SpriteInfo("Comm1",90, 65)},//補充液
		{"111",new SpriteInfo("CHS035",70, 70)},//免費轉蛋卷
		{"121",new SpriteInfo("CHS032",70, 70)},//抽獎轉蛋卷
		{"131",new SpriteInfo("CHS045",70, 70)},//戰力增幅藥
	   };
	/// <summary>
	/// One-based day that is either today's open claim or the last day claimed, capped at 28;
	/// Collect only accepts the button whose index is day-1.
	/// </summary>
	int day;
	/// <summary>
	/// Carries the amount of an item 10 reward from OnCheckin to CheckItem10Server, whose callback
	/// signature has no reward.
	/// </summary>
	int m_PetUpAmount=0;
	/// <summary>
	/// Localization key per currency, indexed by the same rewardEnum that OnCheckin casts to
	/// InGameCurrency.
	/// </summary>
	static public string[] currencyString={"coin","credit","gem","tickC","tickR","tickG","TransCrystal","Peeling","RandomCP","DoubleRewards","PetRandomUP","PetRandomHUP"};
	void Awake(){
		instance=this;
	}
	void OnEnable(){
		// Example: checkinRow 5 with canCheckin true gives day 6, today's unclaimed slot; with
		// canCheckin false day stays 5, the day already claimed.
		day=ZallaDexLogin.GameServer.playerInfo.checkinRow+(ZallaDexLogin.GameServer.playerInfo.canCheckin?1:0);
		// Keeps day-1 within the 28 buttons when the row runs past 28.
		if(day>28){
			day=28;
		}
		// The other days' ticks are cleared, as the row may have started again.
		for(int index=0 ; index<buttons.Length;index++){
			// With day 6, indices 0 to 4 are ticked and index 5 onward are cleared.
			buttons[index].tick.enabled=index<day-1;
		}
		// Here day is the day already claimed, so its own button gets a tick as well.
		if(!ZallaDexLogin.GameServer.playerInfo.canCheckin){
			buttons[day-1].tick.enabled=true;
		}
		for(int i=0;i<buttons.Length;i++){
			if(ZallaDexLogin.GameServer.CheckinList[i].amount<2){
				buttons[i].qtyLabel.text="x"+ZallaDexLogin.GameServer.CheckinList[i].amount.ToString("N0");
			}
			else if(ZallaDexLogin.GameServer.CheckinList[i].rewardType==0 && ZallaDexLogin.GameServer.CheckinList[i].rewardEnum == 0)
            {
                buttons[i].qtyLabel.text = 'x' + ZallaDexLogin.GameServer.CheckinList[i].amount.ToString("N0");
            }
            else
            {
                buttons[i].qtyLabel.text = 'x' + ZallaDexLogin.GameServer.CheckinList[i].amount.ToString("N0");
            }

			// rewardType 0 is a currency chosen by rewardEnum; any other type uses the item string
			// for both the sprite lookup and the tooltip key.
			if (ZallaDexLogin.GameServer.CheckinList[i].rewardType == 0)
			{
				NguiUtil.SetSprite(buttons[i].itemSprite, CheckinTab.currencySpriteInfo[ZallaDexLogin.GameServer.CheckinList[i].rewardEnum]);
				buttons[i].Setup(CheckinTab.currencyString[ZallaDexLogin.GameServer.CheckinList[i].rewardEnum], i);
            }
            else
            {
                NguiUtil.SetSprite(buttons[i].itemSprite, CheckinTab.itemSpriteInfo[ZallaDexLogin.GameServer.CheckinList[i].item]);
                buttons[i].Setup(ZallaDexLogin.GameServer.CheckinList[i].item, i);
            }
		}
		// Opening the tab with a claim pending claims it straight away; Collect's day check passes
		// because day-1 is today's index.
		if(ZallaDexLogin.GameServer.playerInfo.canCheckin)
          	Collect(day-1);
	}
		
	/// <summary>
	/// Returns the text between the first 『 and the first 』, e.g. "ab『x』" gives "x"; a 『 at index 0
	/// counts as absent, so the item comes back whole.
	/// </summary>
	string fixItemString(string item){
		int p1 = item.IndexOf('『');
		int p2 = item.IndexOf('』');
		if(!(p1>0 && p2>0)){
			return item;
		}
		return item.Substring(p1+1,p2-p1-1);
	}
	void OnDisable(){
		UITooltip.Hide();
		if(firstOpen){
			PXHUD.instance.FinishCheckin();
		}
		firstOpen=false;
	}
	/// <summary>
	/// Does nothing unless a claim is open and _day is today's index (day-1), so releases on other
	/// days' buttons are ignored. Loading stays up until OnCheckin or a later item callback hides
	/// it.
	/// </summary>
	public void Collect(int _day){
		if(!ZallaDexLogin.GameServer.playerInfo.canCheckin){
			return;
		}
		if(_day+1!=day){
			return;
		}
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
		Loading.WaitShow();
		ZallaDexLogin.GameServer.checkIn(OnCheckin);
	}
	/// <summary>
	/// Callback for checkIn, where a null error means success; the reward is read from
	/// CheckinList[day-1], so day must not change between Collect and this call.
	/// </summary>
	void OnCheckin(string error,string message){
		if(error==null){
			ZallaDexLogin.Reward reward=ZallaDexLogin.GameServer.CheckinList[day-1];
			DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Get");
			if(reward.rewardType==0){
				// Currency goes into the local save, and only coin (rewardEnum 0) shows an earn
				// notice.
				PXSave.earnCurrency((InGameCurrency)reward.rewardEnum,reward.amount);
				if(reward.rewardEnum == 0)
				{
					TextEffect.Notice(TextLocalization.Language.text("earn")+' '+reward.amount.ToString("N0")+' '+TextLocalization.Language.text(currencyString[reward.rewardEnum]));
				}
				Loading.Hide();
            }
            else
            {
                // int.Parse throws if the item string is not a whole number.
                int rewardItem = int.Parse(reward.item);
                switch (rewardItem)
                {
                    // Items 8, 9 and 10 need a server use query, and their callbacks hide Loading,
                    // so these cases leave it shown.
                    case 8:
                        ZallaDexLogin.GameServer.itemQuery(new ZallaDexLogin.ItemQuery(ZallaDexLogin.ItemAction.use, reward.item, reward.amount), CheckItem08Server);
                        break;
                    case 9:
                        ZallaDexLogin.GameServer.itemQuery(new ZallaDexLogin.ItemQuery(ZallaDexLogin.ItemAction.use, reward.item, reward.amount), CheckItem09Server);
                        break;
                    case 10:
                        m_PetUpAmount = reward.amount;
                        ZallaDexLogin.GameServer.itemQuery(new ZallaDexLogin.ItemQuery(ZallaDexLogin.ItemAction.use, reward.item, reward.amount), CheckItem10Server);
                        break;
                    case 11:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemPetUPWeapon += reward.amount;
                        // Turning the button off and on again re-runs its disable and enable
                        // handlers after the count has grown.
                        PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(false);
                        PxTapGameControl.instance.m_Clontrol.m_PetWeaponBtn.SetActive(true);
                        break;
                    case 101:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem01 += reward.amount;
                        break;
                    case 111:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem02 += reward.amount;
                        break;
                    case 121:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem03 += reward.amount;
                        break;
                    case 131:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem04 += reward.amount;
                        break;
                    case 141:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem05 += reward.amount;
                        break;
                    case 151:
                        Loading.Hide();
                        PxTapGameControl.instance.m_ItemCashItem06 += reward.amount;
                        break;
                    default:
                        Loading.Hide();
                        break;
                }
                // Shown for every item reward at once, before any item query callback has
                // answered.
                TextEffect.Notice(TextLocalization.Language.text("earn") + " [0080DD]" + TextLocalization.Language.text(rewardItem.ToString()) + "[-]");
            }
            // Both reward kinds are saved, then OnEnable rebuilds ticks and labels from the
            // current player info and calls Collect again only if canCheckin is still true.
            PXSave.save(true);
            OnEnable();
        }
        else
        {
            // On failure nothing is granted; Loading is hidden and the resume notice shown.
            Loading.Hide();
            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
        }
    }

    /// <summary>
    /// Opens the pet-up screen with the amount kept in m_PetUpAmount, only after the server
    /// accepted the item use.
    /// </summary>
    void CheckItem10Server(string err, string message)
    {
        Loading.Hide();
        if (err != null)
        {

            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
            return;
        }
        PxTapGameControl.instance.ShowPetUP(m_PetUpAmount);
    }
    void CheckItem09Server(string err, string message)
    {
        Loading.Hide();
        if (err != null)
        {

            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
            return;
        }
        // Double rewards run for 24 hours from server time, e.g. a claim at 10:00 server time ends
        // at 10:00 the next day.
        System.DateTime now = ZallaDexLogin.GameServer.ServerTime;
        PxTapGameControl.instance.m_DoubleRewardsOverTime = now.AddHours(24);
        PxTapGameControl.instance.m_DoubleRewards = true;
    }

    void CheckItem08Server(string err, string message)
    {
        Loading.Hide();
        if (err != null)
        {

            TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
            return;
        }

        // The integer Random.Range excludes 5, so exactly one of the five cases runs, each with a
        // 1 in 5 chance.
        switch (Random.Range(0, 5))
        {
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
