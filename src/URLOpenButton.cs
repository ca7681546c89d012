using UnityEngine;

public class URLOpenButton : MonoBehaviour {

    public string AndroidURL;
    public string IosURL;

    private UISprite mySprite = null;

    void Start()
    {
        mySprite = GetComponent<UISprite>();
    }

    /// <summary>
    /// Greys the sprite while held; on release it plays the click sound and opens IosURL on an
    /// iPhone, AndroidURL elsewhere.
    /// </summary>
    void OnPress(bool pressed)
    {
        if (pressed)
        {
            mySprite.color = Color.gray;
        }
        else
        {
            mySprite.color = Color.white;
            DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Click");
            Application.OpenURL(Application.platform == RuntimePlatform.IPhonePlayer ? this.IosURL : this.AndroidURL);
        }
    }
}
