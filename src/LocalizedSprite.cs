/*
 * Swaps a UISprite's atlas to match the current language, on each enable and whenever
 * onLanguageUpdate fires. isUIAtlas chooses between MjGameControl's UIAtlases and MJAtlases
 * arrays, indexed 0 for "zh-tw" or any unlisted code, 1 for "en" and 2 for "jp".
 */
using UnityEngine;

public class LocalizedSprite : MonoBehaviour {
	public bool isUIAtlas;
	public bool pixelPerfect;

	void Awake () {
		SystemSettings.SettingData.instance.onLanguageUpdate += checkLocalization;
	}
	void OnDestroy()
	{
		SystemSettings.SettingData.instance.onLanguageUpdate -= checkLocalization;
	}

	UISprite sprite;

	void OnEnable () {
		checkLocalization();
	}

	void checkLocalization()
	{
		// Until MjGameControl exists there are no atlas arrays to pick from, so the call does
		// nothing.
		if(MjGameControl.instance == null) return;
		if(sprite == null) sprite = GetComponent<UISprite>();

		if(SystemSettings.SettingData.instance.language == "zh-tw") sprite.atlas = isUIAtlas? MjGameControl.instance.UIAtlases[0]: MjGameControl.instance.MJAtlases[0];
		else if(SystemSettings.SettingData.instance.language == "en") sprite.atlas = isUIAtlas? MjGameControl.instance.UIAtlases[1]: MjGameControl.instance.MJAtlases[1];
		else if(SystemSettings.SettingData.instance.language == "jp") sprite.atlas = isUIAtlas? MjGameControl.instance.UIAtlases[2]: MjGameControl.instance.MJAtlases[2];
		else sprite.atlas = isUIAtlas? MjGameControl.instance.UIAtlases[0]: MjGameControl.instance.MJAtlases[0];
		
		if(pixelPerfect) sprite.MakePixelPerfect();
	}
}
