/*
 * Toggles PxTapGameControl.instance.m_VIPvodeo from a button and labels the button with the
 * localized videoff text while the flag is set, and with videon while it is clear.
 */
using UnityEngine;

public class VideoSwitch : MonoBehaviour {

    public UILabel m_txt;

	void Start () {
        if (PxTapGameControl.instance.m_VIPvodeo)
        {
            m_txt.text = TextLocalization.Language.text("videoff"); 
        }
        else
        {
            m_txt.text = TextLocalization.Language.text("videon"); 
        }

        UIEventListener.Get(gameObject).onClick = Sw;
	}

    void Sw(GameObject go)
    {
        DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
        // The flag only flips when the first VIP trophy is achieved or collected; otherwise a
        // VIPsw notice shows and the label is rewritten unchanged.
        if (NewAtvice.VIPTrophy[0].achieved || NewAtvice.VIPTrophy[0].collected)
        {
            if (PxTapGameControl.instance.m_VIPvodeo)
            {
                PxTapGameControl.instance.m_VIPvodeo = false;
            }
            else
            {
                PxTapGameControl.instance.m_VIPvodeo = true;
            }
        }
        else
        {
            TextEffect.Notice(TextLocalization.Language.text("VIPsw"));
        }
        if (PxTapGameControl.instance.m_VIPvodeo)
        {
            m_txt.text = TextLocalization.Language.text("videoff");
        }
        else
        {
            m_txt.text = TextLocalization.Language.text("videon");
        }
    }

    /// <summary>
    /// Rewrites the label in the current language without changing the flag.
    /// </summary>
    public void SetLang()
    {
        if (PxTapGameControl.instance.m_VIPvodeo)
        {
            m_txt.text = TextLocalization.Language.text("videoff");
        }
        else
        {
            m_txt.text = TextLocalization.Language.text("videon");
        }
    }
}
