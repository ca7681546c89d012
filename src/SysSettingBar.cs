/*
 * Backs the system settings panel: its buttons toggle music and sound between off and full, cycle
 * the shake setting and step through the languages, saving through PXSave.save after each change.
 * Opening the panel copies the stored settings into its labels and fill bars. A language change
 * sets the server language, refreshes several game panels and requests the new text;
 * OnLanguageLoaded appends that text and raises onLanguageUpdate, which LocalizedSprite and
 * LocalizedSpriteRender listen to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SysSettingBar : MonoBehaviour
{
	public GameObject m_SettingButton;

	public GameObject m_MusicButton;
	public GameObject m_SoundButton;
	
	public UISprite m_musicValue;
	public UISprite m_soundValue;
	public UILabel m_musicSwitch;
	public UILabel m_soundSwitch;
	
	public GameObject m_LanguageButton;

    public VideoSwitch m_VideoBtnTxt;


    public GameObject m_bulletin;

    public GameObject m_ShakeButton;
    public UILabel m_ShakeValue;

    List<string> languages = new List<string> { "zh-tw", "en", "jp"};

	public GameObject m_SystemSettingPanel;

	private void Start()
	{
		// Settings and shake use UIEventListener, whose handlers receive the clicked GameObject;
		// music, sound and language use ButtonGeneric with parameterless delegates.
		UIEventListener.Get(m_SettingButton).onClick = this.OnSettingClick;
		UIEventListener.Get(m_ShakeButton).onClick = this.OnShakeClick;
		m_MusicButton.AddComponent<ButtonGeneric>().Setup(new EventDelegate(OnMusicClick), "Click", 0);
		m_SoundButton.AddComponent<ButtonGeneric>().Setup(new EventDelegate(OnSoundClick), "Click", 0);
		m_LanguageButton.AddComponent<ButtonGeneric>().Setup(new EventDelegate(OnLanguageClick), "Click", 0);
	}

	public void SetMusicSwitch(string i_text)
	{
		m_musicSwitch.text = i_text;
	}

	public void SetSoundSwitch(string i_text)
	{
		m_soundSwitch.text = i_text;
	}

	private void OnSettingClick(UnityEngine.GameObject i_Go)
	{
		Debug.Log("OnSettingClick");
		m_SystemSettingPanel.SetActive(true);

        // A volume of exactly 0 reads OFF and any other value reads ON, and the fill bar shows the
        // volume itself.
        m_musicSwitch.text = SystemSettings.SettingData.instance.musicVolume == 0f ? "OFF" : "ON";
        m_soundSwitch.text = SystemSettings.SettingData.instance.sfxVolume == 0f ? "OFF" : "ON";

        m_musicValue.fillAmount = SystemSettings.SettingData.instance.musicVolume;
		m_soundValue.fillAmount = SystemSettings.SettingData.instance.sfxVolume;

        // shake 0 shows "close", 1 "shake0" and any other value "shake1"; OnShakeClick and
        // OnLanguageClick repeat the same mapping.
        if(SystemSettings.SettingData.instance.shake == 0)
        {
            m_ShakeValue.text = TextLocalization.Language.text("close");
        }
        else if(SystemSettings.SettingData.instance.shake == 1)
        {
            m_ShakeValue.text = TextLocalization.Language.text("shake0");
        }
        else
        {
            m_ShakeValue.text = TextLocalization.Language.text("shake1");
        }

        // A result equal to the key itself is treated as no entry and leaves the bulletin as it
        // is; otherwise the entry is parsed as an integer, 1 shows the bulletin, and a non-numeric
        // entry makes int.Parse throw.
        if (TextLocalization.Language.text("notbulletin") != "notbulletin") {
            m_bulletin.SetActive(int.Parse(TextLocalization.Language.text("notbulletin")) == 1);
        }

    }

	private void OnMusicClick()
	{
		// Toggles between 0 and 1, so a partial volume such as 0.5 turns off on the first click.
		SystemSettings.SettingData.instance.musicVolume = (SystemSettings.SettingData.instance.musicVolume == 0f ? 1f : 0f);
		m_musicSwitch.text = (SystemSettings.SettingData.instance.musicVolume == 0f ? "OFF" : "ON");
		m_musicValue.fillAmount = SystemSettings.SettingData.instance.musicVolume;
		SystemSettings.SoundSettings.updateVolume();
		PXSave.save();
	}

	private void OnSoundClick()
	{
		SystemSettings.SettingData.instance.sfxVolume = (SystemSettings.SettingData.instance.sfxVolume == 0f ? 1f : 0f);
		m_soundSwitch.text = (SystemSettings.SettingData.instance.sfxVolume == 0f ? "OFF" : "ON");
		m_soundValue.fillAmount = SystemSettings.SettingData.instance.sfxVolume;
		SystemSettings.SoundSettings.updateVolume();
		PXSave.save();
	}

    private void OnShakeClick(UnityEngine.GameObject i_go)
    {
        // Cycles 0, 1, 2, then back to 0.
        SystemSettings.SettingData.instance.shake++;
        if(SystemSettings.SettingData.instance.shake == 3)
        {
            SystemSettings.SettingData.instance.shake = 0;
        }
        if (SystemSettings.SettingData.instance.shake == 0)
        {
            m_ShakeValue.text = TextLocalization.Language.text("close");
        }
        else if (SystemSettings.SettingData.instance.shake == 1)
        {
            m_ShakeValue.text = TextLocalization.Language.text("shake0");
        }
        else
        {
            m_ShakeValue.text = TextLocalization.Language.text("shake1");
        }
        PXSave.save();
    }

	private void OnLanguageClick()
	{
		// An unlisted language code leaves the click without effect.
		if(languages.Contains(SystemSettings.SettingData.instance.language))
		{
			int index = languages.FindIndex(x=> x== SystemSettings.SettingData.instance.language);
			index++;
			// Steps zh-tw to en to jp, then wraps back to zh-tw.
			if(index >= languages.Count || index > 2) index = 0;
			SystemSettings.SettingData.instance.language = languages[index];
			ZallaDexLogin.GameServer.SetLang(SystemSettings.SettingData.instance.language);
            // The reply is handled in OnLanguageLoaded, which may run after the refreshes below.
            ZallaDexLogin.GameServer.getLanguage(new ZallaDexLogin.ZallaDexProfileCallback(OnLanguageLoaded));
            PxTapGameControl.instance.UIUpdateNOW();
            PxTapGameControl.instance.m_Clontrol.m_FriendSkill.SetLang();
            PxTapGameControl.instance.m_Clontrol.m_GuildSkill.SetLang();
            // Only the first GetAFHaveCount artifact items are relabelled.
            for (int i = 0; i < ArtifactForm.instance.GetAFHaveCount(); i++)
            {
                PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].SetLang();
            }
            PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFBuyItem.SetSpendLabel();
            PxTapGameControl.instance.m_Clontrol.m_EquipmentField.SetValue();
            m_VideoBtnTxt.SetLang();
            if (SystemSettings.SettingData.instance.shake == 0)
            {
                m_ShakeValue.text = TextLocalization.Language.text("close");
            }
            else if (SystemSettings.SettingData.instance.shake == 1)
            {
                m_ShakeValue.text = TextLocalization.Language.text("shake0");
            }
            else
            {
                m_ShakeValue.text = TextLocalization.Language.text("shake1");
            }
            PXSave.save();



        }
	}

	private void OnLanguageLoaded(string error, string message)
	{
		// An error keeps the current text and raises no update.
		if(error == null)
		{

			TextLocalization.Language.appendLanguage(message);
			if(SystemSettings.SettingData.instance.onLanguageUpdate != null) SystemSettings.SettingData.instance.onLanguageUpdate();
		}
	}
}
