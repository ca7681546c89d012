/*
 * Picks trophy, daily and VIP mission lists out of the server's data by the first two letters of
 * each name. It lights a marker on the trophy or daily button when an entry there is achieved but
 * not collected, and sets the VIP icons and saved VIP flag from the VIP list. Awake binds the
 * buttons and sets instance, and CheckAtvice reads the arrays that Start fills.
 */
using UnityEngine;
using System.Linq;
using ZallaDexLogin;
using DarkTonic.MasterAudio;

public class NewAtvice : MonoBehaviour {
	public static NewAtvice instance;

	public GameObject m_TrophyBtn;
	public GameObject m_TrophyPanel;
	public UISprite m_NewTrophyMask;

	public GameObject m_DailyBtn;
	public GameObject m_DailyPanel;
	public UISprite m_NewDailyMask;

	public static Trophy[] Trophy;
	public static DailyMission[] Daily;
	public static DailyMission[] VIPTrophy;

	void Awake(){
		instance = this;
		UIEventListener.Get(m_TrophyBtn).onClick = OnOpenTrophyClick;
		UIEventListener.Get(m_DailyBtn).onClick  = OnOpenDailyClick;
	}

	void Start () {
		Trophy		 = GameServer.Trophy.Where(x => x.TrophyName[0] == 'M'&&x.TrophyName[1] == '1').ToArray();
		Daily 		 = GameServer.Daily.Where(x => x.TrophyName[0] == 'D'&&x.TrophyName[1] == '1').ToArray();
		VIPTrophy		 = GameServer.Daily.Where(x => x.TrophyName[0] == 'D'&&x.TrophyName[1] == 'V').ToArray();

		CheckAtvice ();
		// Only the first VIP entry decides, and being achieved or already collected both count.
		if (VIPTrophy[0].achieved||VIPTrophy[0].collected) {
			for(int i=0 ; i<PxTapGameControl.instance.m_VipIcon.Length ; i++)PxTapGameControl.instance.m_VipIcon[i].SetActive(true);
			PXSave.instance.isVIP = 1;
		}else{
			for(int i=0 ; i<PxTapGameControl.instance.m_VipIcon.Length ; i++)PxTapGameControl.instance.m_VipIcon[i].SetActive(false);
			// Max keeps any positive saved value and lifts a negative one to 0.
			PXSave.instance.isVIP = Mathf.Max((int)PXSave.instance.isVIP,0);
		}
	}


	void OnOpenTrophyClick(GameObject i_go){
		m_NewTrophyMask.SetActive(false);
		m_TrophyPanel.SetActive(true);
	}

	void OnOpenDailyClick(GameObject i_go){
		m_NewDailyMask.SetActive(false);
		m_DailyPanel.SetActive(true);
	}

	public static void CheckAtvice(){
		for(int i=0 ; i<Trophy.Length ; i++){
			// The loop stops at the first match only while the panel is closed, and the sound
			// plays only when the marker was hidden, so repeated calls don't replay it.
			if(Trophy[i].achieved && !Trophy[i].collected && !instance.m_TrophyPanel.activeSelf){
				if(!instance.m_NewTrophyMask.gameObject.activeInHierarchy){
					instance.m_NewTrophyMask.SetActive(true);
					MasterAudio.PlaySoundAndForget("NewMail");
				}
				break;
			}
		}

		for(int i=0 ; i<Daily.Length ; i++){
			if(Daily[i].achieved && !Daily[i].collected && !instance.m_DailyPanel.activeSelf){
				if(!instance.m_NewDailyMask.gameObject.activeInHierarchy){
					instance.m_NewDailyMask.SetActive(true);
					MasterAudio.PlaySoundAndForget("NewMail");
				}
				break;
			}
		}
	}
}
