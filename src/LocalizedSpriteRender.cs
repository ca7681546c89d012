/*
 * Picks one entry of sprites for a SpriteRenderer by language, on Start, on each enable and on
 * every onLanguageUpdate. Only "en" maps to index 1; "zh-tw" and every other code, "jp" included,
 * use index 0, so "en" needs a second entry.
 */
using UnityEngine;

public class LocalizedSpriteRender : MonoBehaviour
{
	public Sprite[] sprites;

	public bool pixelPerfect;

	private new SpriteRenderer renderer;

	private void Start()
	{
		this.checkLocalization();
		SystemSettings.SettingData.instance.onLanguageUpdate += this.checkLocalization;
	}

	private void OnDestroy()
	{
		SystemSettings.SettingData.instance.onLanguageUpdate -= this.checkLocalization;
	}

	private void Update()
	{
	}

	private void OnEnable()
	{
		this.checkLocalization();
	}

	private void checkLocalization()
	{
		if (MjGameControl.instance == null)
		{
			return;
		}
		if (this.renderer == null)
		{
			this.renderer = base.GetComponent<SpriteRenderer>();
		}
		if (SystemSettings.SettingData.instance.language == "zh-tw")
		{
			this.renderer.sprite = this.sprites[0];
		}
		else if (SystemSettings.SettingData.instance.language == "en")
		{
			this.renderer.sprite = this.sprites[1];
		}
		else
		{
			this.renderer.sprite = this.sprites[0];
		}
	}
}
