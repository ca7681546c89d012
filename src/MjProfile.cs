/*
 * Fills the profile panel from GameServer.playerInfo each time it is enabled, and links Facebook
 * or Google accounts on request. A bind button is hidden when its account id is already non-empty
 * or when the bind callback reports no error.
 */
using UnityEngine;
using ZallaDexLogin;

public class MjProfile : UnityEngine.MonoBehaviour {

	public static MjProfile instance;
	
	public UILabel playerStats;
	public UITexture profilePic;
	public GameObject fbBindButton;
	public GameObject gBindButton;

	public UILabel m_UID;
	public UILabel m_PW;

	void Awake()
	{
		instance = this;
	}

	void OnEnable () {
		if(GameServer.playerInfo.fbID.Length > 0)
		{
			fbBindButton.SetActive(false);
		}
		if(GameServer.playerInfo.googleID.Length >0)
		{
			gBindButton.SetActive(false);
		}

		Texture2D pic = GameServer.ProfilePic;
		if(pic != null)
		{
			profilePic.mainTexture = pic;
			// The same picture goes to the HUD's fbpic so both views show it.
			PXHUD.instance.fbpic.mainTexture = pic;
		}

		m_UID.text = GameServer.playerInfo.id.ToString();
		m_PW.text = GameServer.playerInfo.pass.ToString();
		playerStats.text = PXSave.instance.playerName;
	}

	public void bindFB()
	{
		Loading.instance.WaitShow(5);
		GameServer.bindFB(new ZallaDexLogin.ZallaDexProfileCallback(fbBound));
	}

	private void fbBound(string error, string message)
	{
		if(error != null)
		{
			Loading.Hide();
			return;
		}
		fbBindButton.SetActive(false); 
	}

	public void bindG()
	{
		Loading.instance.WaitShow(5);
		GameServer.bindG(new ZallaDexLogin.ZallaDexProfileCallback(GBound));
	}

	/// <summary>
	/// Unlike fbBound, which hides the loading view only on error, this hides it whether or not
	/// binding succeeded.
	/// </summary>
	private void GBound(string error, string message)
	{
		Loading.Hide();
		if(error != null)
		{
			return;
		}
		gBindButton.SetActive(false); 
	}
}
