/*
 * Drives the main HUD: it refreshes currency and damage labels, runs the daily check-in and mail
 * prompts at start-up, schedules a return reminder, and handles logout and long absences by
 * reloading the loading scene. Init is the entry point; with a check-in available it resets daily
 * counters and opens the check-in panel, leaving mail to FinishCheckin and FinishTimeLimShop,
 * otherwise it fetches mail at once. Both mail callbacks refresh the profile picture and open the
 * mail panel when any mail is unread. The static instance, set in Awake, is read by inLobby and by
 * MjProfile.
 */
using UnityEngine;
using System.Collections;
using ZallaDexLogin;
using System;
using Prime31;
using ZalladexConnection;
using SimpleJSON;
using Mana.Wrappers;
using UnityEngine.SceneManagement;

public class PXHUD : MBehaviour {
	
	public static PXHUD instance;

	public UITexture profilePic;
	public UITexture fbpic;	
	public UILabel[] m_PlayerName;
	public UILabel[] m_CoinValue;
	public UILabel[] m_GemValue;
	public UILabel [] m_AFValue;
	public UILabel m_AFAllDPS;
	public UILabel [] m_CharacterDMG;
	public UILabel[] m_PetAllDps;

	public GameObject mailPanel;
	public GameObject checkinPanel;

	public UISprite m_TitleBack;
	public UISprite m_TitleWord;


	public GameObject background;
	public GameObject menu;
	public P5UI_125 titleChanger;

	public GameObject[] LobbyContents;
	public UISprite faceimageLobbyHud;

	public string[] MusicName = new string[3]{"menuTheme", "game0", "game1" };

	void OnEnable()
	{
		background.SetActive(true);
	}

	void OnDisable()
	{
		background.SetActive(false);
		// Hiding stops a pending UIUpdates; its flag is cleared so later updates still run.
		m_isReturn = false;
	}

	void Awake()
	{
		instance = this;
		PXSave.SetGameSpeed( SystemSettings.SettingData.instance.sensitivity );
		OfferwallButton.SetGemCallback(OnOfferwallReward);
	}

	private void OnOfferwallReward(int gem)
	{
		// Zero or negative rewards are ignored; otherwise the amount is shown with group
		// separators, e.g. 1500 as "1,500", and credited as gems.
		if(gem < 1) return;
		TextEffect.Notice(TextLocalization.Language.text("earn") + ' ' + gem.ToString("N0") + ' ' + TextLocalization.Language.text("gem"));
		PXSave.earnCurrency(InGameCurrency.gem, gem);
	}

	public void Init()
	{
		gameObject.SetActive(true);
		AllUpdateHUD();
		// GetFloat yields 0 for a missing key, so a random track from MusicName starts unless a
		// nonzero "music" value was stored.
		if(PlayerPrefs.GetFloat("music") == 0f)
		{
			DarkTonic.MasterAudio.MasterAudio.ChangePlaylistByName(MusicName[UnityEngine.Random.Range(0, MusicName.Length)], true);
		}

		Texture2D pic = ZallaDexLogin.GameServer.ProfilePic;
		if(pic != null)
		{
			profilePic.mainTexture = pic;
			fbpic.mainTexture = pic;
		}
		if(GameServer.playerInfo.canCheckin)
		{
			CheckinTab.firstOpen = true;
			OpenPanelButton.Open(checkinPanel);
			PXSave.instance.Daily_TouchRewardCount = 0;
			PXSave.instance.Daily_TouchCount = 0;
			PXSave.instance.Daily_PetLevel = 0;
			PXSave.instance.Daily_KillMoneyBakemonoCount = 0;
			PXSave.instance.Daily_KillBossCount = 0;
			PXSave.instance.Daily_KillBakemonoCount = 0;
			PXSave.instance.Daily_CritCount = 0;
			PxTapGameControl.instance.m_Daily = 0;

			// DailyBoss resets only once it has reached 5; lower values carry into the new day.
			if(PXSave.instance.DailyBoss >= 5)
			{
				PXSave.instance.DailyBoss = 0;
			}
			PXSave.instance.DBH = (int)PXSave.instance.NowLevel;

			StartCoroutine(CheckinClose());
		}
		else{
			GameServer.getMail(new ZallaDexProfileCallback(OnMailReceived));
		}

		GameServer.retreiveLeaderboard("TopLevel", new ZallaDexProfileCallback(OnLeaderBoardLoaded));
		UpdateLocalNotifications();
	}

	IEnumerator CheckinClose()
	{
		// Polls once per frame until the check-in panel is hidden, then ends with no further
		// action.
		while( checkinPanel.activeInHierarchy )
		{
			yield return new WaitForEndOfFrame();
		}
	}

	private void OnLeaderBoardLoaded(string error, string message)
	{
	}

	public void FinishCheckin()
	{
		menu.SetActive(true);
		PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmShopUI.SetActive(true);
		// The shop is shown first, and mail is fetched only after its UI is no longer active in
		// the hierarchy.
		StartCoroutine(FinishTimeLimShop());
	}

	IEnumerator FinishTimeLimShop()
	{
		while(PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmShopUI.activeInHierarchy)
		{
			yield return new WaitForEndOfFrame();
		}
		GameServer.getMail(new ZallaDexProfileCallback(OnMailReceived));

	}
	private float m_WaitTime = 0.2f;

	public void AllUpdateHUD()
	{
		// While an update is pending, further requests are dropped; the pending one reads the
		// values only after its 0.2-second wait, so it still shows the latest state.
		if( m_isReturn ) return;
		StartCoroutine( UIUpdates() );
	}

	private bool m_isReturn;

	IEnumerator UIUpdates()
	{
		m_isReturn = true;
		yield return new WaitForSeconds( m_WaitTime );
		for(int i=0; i < m_CoinValue.Length; i++)
			m_CoinValue[i].text = ACValue.instance.SetString(PXSave.instance.coin);
		for(int i=0; i < m_GemValue.Length; i++)
			m_GemValue[i].text = PXSave.instance.gem.ToString("N0");
		for(int i=0; i < m_AFValue.Length; i++)
			m_AFValue[i].text = ACValue.instance.SetString(PXSave.instance.TransCrystal);
		m_AFAllDPS.text = ArtifactForm.instance.GetAllAFDPS() + "%";	
		for(int i=0; i < m_CharacterDMG.Length; i++)
			m_CharacterDMG[i].text = ACValue.instance.SetString(HeroForm.instance.GetAllTouchDamage());
		for(int i=0; i < m_PetAllDps.Length; i++)
			m_PetAllDps[i].text = ACValue.instance.SetString(PetForm.instance.GetAllDPS());
		m_isReturn = false;
	}

	public void ReturnToMenu()
	{
		// Unlike Init, returning to the menu only rechecks mail; OnMailRechecked does the same
		// work as OnMailReceived.
		PXSave.instance.level = ZallaDexLogin.GameServer.playerStats["playerLvl"].AsInt;
		gameObject.SetActive(true);
		AllUpdateHUD();
		
		GameServer.getMail(new ZallaDexProfileCallback(OnMailRechecked));
	}

	void OnMailRechecked(string error, string message)
	{
		Texture2D pic = ZallaDexLogin.GameServer.ProfilePic;
		if(pic != null)
		{
			profilePic.mainTexture = pic;
			fbpic.mainTexture = pic;
		}

		for(int i = 0; i < ZallaDexLogin.GameServer.Mail.Length; i++)
		{
			if(!ZallaDexLogin.GameServer.Mail[i].isRead)
			{
				OpenPanelButton.Open(mailPanel);
				break;
			}
		}
	}

	private void OnMailReceived(string error, string message)
	{
		Texture2D pic = ZallaDexLogin.GameServer.ProfilePic;
		if(pic != null)
		{
			profilePic.mainTexture = pic;
			fbpic.mainTexture = pic;
		}

		for(int i = 0; i < ZallaDexLogin.GameServer.Mail.Length; i++)
		{
			if(!ZallaDexLogin.GameServer.Mail[i].isRead)
			{
				OpenPanelButton.Open(mailPanel);
				break;
			}
		}
	}

	private void OnRoomCheck(JSONClass response){
		if(response["action"].AsInt == 1)
		{
			MjGameControl.GameMode = GameMode.SingleMatch;
			MainHall.godMode = 0;
			int i = 0;
			// Counts how many stages, from 1 up to 38, the coin balance covers at 50 times each
			// stage's point value, stopping at the first it does not; e.g. covering stage 1 but
			// not stage 2 gives extraStage 1.
			for(; i < 38 && PXSave.instance.coin >= MjConfig.PointValue(i + 1) * 50; i++);
			MainHall.extraStage = i;
			MainHall.eStageDiff = 19;
			MainHall.xUp = string.Empty;
			MainHall.cUp = string.Empty;
			OpenPanelButton.Open(null);
			instance.SetActive(false);
			MjGameControl.instance.StartGame();
		}
	}

	private void OnMissionLoaded(string error, string message)
	{
	}

	public void UpdateLocalNotifications()
	{
		try{
			SA_Singleton<UM_NotificationController>.instance.CancelAllLocalNotifications();
		} catch{
			if(PlayerPrefs.HasKey("AndroidNotificationManagerKey"))
			{
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey");
			}
			if(PlayerPrefs.HasKey("AndroidNotificationManagerKey_ID"))
			{
				PlayerPrefs.DeleteKey("AndroidNotificationManagerKey_ID");
			}
		}

		try{
			// 21600 seconds is six hours counted from BuildList[0].cooldown; e.g. a cooldown two
			// hours past leaves 14400 seconds.
			double secondsInterval = 21600d - (ZallaDexLogin.GameServer.ServerTime - ZallaDexLogin.GameServer.BuildList[0].cooldown).TotalSeconds;

			// A cooldown in the future is capped at six hours, and one more than six hours past
			// falls back to 1800 seconds, thirty minutes.
			if(secondsInterval > 21600d) secondsInterval = 21600d;
			else if( secondsInterval <= 0d) secondsInterval = 1800d;

			// Any exception while computing or scheduling skips the reminder without notice.
			SA_Singleton<UM_NotificationController>.instance.ScheduleLocalNotification(TextLocalization.Language.text("gameName"), TextLocalization.Language.text("comeBack"), (int)secondsInterval);
		} catch{}
	}

	private bool restartInit = false;
	private DateTime suspendTime;

	void OnApplicationFocus(bool pauseStatus)
	{
		// Unity passes true when focus is gained; inverting it makes true mean the app has lost
		// focus.
		pauseStatus = !pauseStatus;
		if(pauseStatus)
		{
			restartInit = true;
			suspendTime = DateTime.Now;
		}
		else
		{
			// restartInit makes a focus gain count only after a recorded loss, so a gain with no
			// earlier loss is ignored.
			if(!restartInit) return;
			// More than 15 minutes away reloads the loading scene.
			double minutesPassed = (DateTime.Now - suspendTime).TotalMinutes;
			if(minutesPassed > 15d)
			{
				GameServer.Release();
				TextEffect.Release();
				SceneManager.LoadScene("loading");
			}
		}
	}

	public void Logout()
	{
		// A linked Google or Facebook id longer than one character selects the first prompt;
		// otherwise the second is shown.
		if(GameServer.playerInfo.googleID.Length > 1 || GameServer.playerInfo.fbID.Length > 1)
			ConfirmationWindow.Create(TextLocalization.Language.text("confirmLogout"), OnConfirmLogout);
		else ConfirmationWindow.Create(TextLocalization.Language.text("confirmLogout2"), OnConfirmLogout);
		// This runs as soon as the prompt opens, whether or not logout is then confirmed.
		PlayerPrefs.SetString("LeaderBoardCheck", "false");
	}

	private void OnConfirmLogout(bool confirm)
	{
		if(confirm)
		{
			// Stored keys are removed and any open m_NowBakemono or HeroForm views closed before
			// Restart resets the save and reloads the loading scene.
			if(PlayerPrefs.HasKey("log")) PlayerPrefs.DeleteKey("log");
			PxTapGameControl.instance.m_LevelBakemono.Logout();
			if(PxTapGameControl.instance.m_NowBakemono != null)
			{
				PxTapGameControl.instance.m_NowBakemono.Close();
			}

			if(HeroForm.m_1xx != null)
			{
				HeroForm.m_1xx.SetClose();
			}
			if(HeroForm.m_2xx != null)
			{
				HeroForm.m_2xx.SetClose();
			}
			if(HeroForm.m_3xx != null)
			{
				HeroForm.m_3xx.SetClose();
			}
			if(HeroForm.m_5xx != null)
			{
				HeroForm.m_5xx.SetClose();
			}
			if(HeroForm.m_6xx != null)
			{
				HeroForm.m_6xx.SetClose();
			}

			PlayerPrefs.DeleteKey("data");
			Restart();      // 刪除所有暫存資料並重啟
		}
	}

	void Restart()
	{
		PXSave.Reset();
		GameServer.Release();
		TextEffect.Release();
		SceneManager.LoadScene("loading");
	}

	public static void inLobby(bool enable)
	{
		// Relies on Awake having set instance; an empty LobbyContents returns early.
		if(instance.LobbyContents.Length==0) return;
		foreach(var item in instance.LobbyContents)
		{
			item.SetActive(enable);
		}
	}
}
