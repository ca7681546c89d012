/*
 * Shows a marker while any server mail is unread. OnMailUpdate, the callback of CheckMail, either
 * lights the marker or re-enables the open mail panel. Releasing a press hides the marker.
 */
using UnityEngine;
using ZallaDexLogin;
using DarkTonic.MasterAudio;

public class NewMail : MonoBehaviour {
	public static NewMail instance;

	public UISprite m_NewMailMask;

	public GameObject m_MailPanel;

	void Awake () {
		instance = this;
	}
	
	void OnPress(bool pressed){
		if (!pressed) {
			m_NewMailMask.SetActive(false);
		}
	}

	public static void CheckMail(){
		GameServer.getMail (OnMailUpdate);
	}

	public static void OnMailUpdate(string error, string message){
		// When all mail is read nothing changes, so a marker already shown stays until pressed.
		if (IsMailNoRead ()) {
			if(instance.m_MailPanel.activeInHierarchy){
				instance.m_NewMailMask.SetActive(false);
				instance.m_MailPanel.SetActive(false);
				instance.m_MailPanel.SetActive(true);
			}else{
				instance.m_NewMailMask.SetActive (IsMailNoRead ());
				if(IsMailNoRead ())MasterAudio.PlaySoundAndForget("NewMail");
			}
		}
	}

	static bool IsMailNoRead(){
		for(int i=0 ; i<GameServer.Mail.Length ; i++){
			if(!GameServer.Mail[i].isRead){
				return true;
			}
		}
		return false;
	}
}
