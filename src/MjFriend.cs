/*
 * Shows the friend count whenever enabled and hands a default portrait texture to other code
 * through a static accessor.
 */
using Mana.Wrappers;
using UnityEngine;

public class MjFriend : UnityEngine.MonoBehaviour {

	private static MjFriend instance;
	public UIWidget myButton;
	public Texture defaultPortrait;
	public static Texture DefaultPortrait
	{
		get
		{
			// Without a live instance the texture is loaded from Resources on every call; with one
			// it is cached on that instance.
			if(instance == null) return Resources.Load("SVN_Art_PNG/Alto_Head") as Texture;
			if(instance.defaultPortrait == null) instance.defaultPortrait = Resources.Load ("SVN_Art_PNG/Alto_Head") as Texture;
			return instance.defaultPortrait;
		}
	}
	
	public UILabel myFriends;

	void Awake()
	{
		instance = this;
		defaultPortrait = Resources.Load ("SVN_Art_PNG/Alto_Head") as Texture;
	}

	void OnEnable ()
	{
		myFriends.text = ZallaDexLogin.GameServer.FriendList.Length.ToString();
	}

	void OnDisable()
	{

	}

}
