/*
 * Renders one lobby room from a JSON record and turns a tap into joining the room or offering to
 * befriend its host. Setup writes the labels and keeps the record in data, which OnPress,
 * OnAddHost and ShowPlayers read later. Press and drag share isDragged so that a drag cancels the
 * tap, and the sprite and its colors are fetched lazily once.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
using ZalladexConnection;
using SimpleJSON;
using System.Linq;
using ZallaDexLogin;

public class MjRoomItem : MBehaviour {

	private UISprite _mySprite;
	private UISprite mySprite
	{
		get
		{
			if(toGetSprite) 
			{
				GetSprite();
			}
			return _mySprite; 
		}
	}

	public UILabel availLable;
	public UILabel roundLabel;
	public UILabel timeLabel;
	public UILabel playerCountLabel;
	public UILabel plus;
	public UISprite dim;

	bool isDragged;
	bool toGetSprite = true;

	void Awake()
	{
		if(toGetSprite) GetSprite();
	}

	float origSize;
	Color origColor;
	Color greyColor;

	JSONClass data;

	public void Setup(JSONClass json)
	{
		data = json;
		availLable.text = TextLocalization.Language.text(json["host"].AsInt == 1? "public": "private");
		switch(json["roomType"].AsInt)
		{
		case 11:
			roundLabel.text = TextLocalization.Language.text("1game");
			break;
		case 12:
			roundLabel.text = TextLocalization.Language.text("2game");
			break;
		case 13:
			roundLabel.text = TextLocalization.Language.text("4game");
			break;
		}

		timeLabel.text = TextLocalization.Language.text((string)json["timeLimit"] + "sec");

		// n2, n3 and n4 are read as the second to fourth seats: a present n4 marks the room full,
		// dimmed and untappable with its collider off; otherwise a missing n2 needs three players
		// and a missing n3 two.
		if(json["n4"] != null)
		{
			dim.enabled = true;
			collider.enabled = false;
			playerCountLabel.text = TextLocalization.Language.text("fullRoom");
		}
		else
		{
			dim.enabled = false;
			collider.enabled = true;
			if(json["n2"] == null)
			{
				playerCountLabel.text = TextLocalization.Language.text("need3");
			}
			else if(json["n3"] == null)
			{
				playerCountLabel.text = TextLocalization.Language.text("need2");
			}
			else
			{
				playerCountLabel.text = TextLocalization.Language.text("need1");
			}
		}
		
		// Or-ing with 2 equals 2 only for mode 0 or 2; mode 1 gives 3 and hides the plus label.
		plus.enabled = (json["mode"].AsInt | 2) == 2;

		SetActive(true);
	}

	private void GetSprite()
	{
		// The flag is cleared before mySprite is read below, because that property calls this
		// method again while the flag is still set.
		toGetSprite = false;
		_mySprite = GetComponent<UISprite>();
		origSize = transform.localScale.x;
		origColor = mySprite.color;
		// Each channel is halved with full alpha, e.g. white (1,1,1) becomes (0.5,0.5,0.5) for the
		// pressed look.
		greyColor = new Color(origColor.r*0.5f, origColor.g*0.5f, origColor.b*0.5f, 1);
	}

	void OnDrag(Vector2 delta)
	{
		if(!isDragged)
		{
			mySprite.color = origColor;
		}
		isDragged = true;
	}

	public void OnPress(bool pressed)
	{
		if(pressed)
		{
			mySprite.color = greyColor;
			isDragged = false;
		}
		else
		{
			// A release after a drag counts as scrolling, not a tap.
			if(isDragged) return;
			mySprite.color = origColor;

			MasterAudio.PlaySoundAndForget("Click");

			if(data["n4"]==null)
			{
				int host = data["host"].AsInt;
				MjGameControl.host = host;
				MainHall.MjTitleUIPlus = plus.enabled;
				// host 1 marks a public room anyone can join; any other value is a host player id,
				// joinable only when that id is in the friend list, otherwise the player is
				// offered a friend request to that host.
				if(host == 1) 
				{
					MjGameControl.PrepareMultiplayer(GameMode.CustomMatch);
					MjGameControl.instance.JoinGame(data);
				}
				else if (ZallaDexLogin.GameServer.FriendList.Any(friend=>{ return friend.id == host;}))
				{
					MjGameControl.PrepareMultiplayer(GameMode.CustomMatch);
					MjGameControl.instance.JoinGame(data);
				}
				else ConfirmationWindow.Create(TextLocalization.Language.text("addHost"), OnAddHost);
			}
		}
	}

	private void OnAddHost(bool confirm)
	{
		if(confirm)
		{
			Loading.Show();
			GameServer.friendQuery(ZallaDexLogin.FriendAction.add, (string)data["host"], OnInviteSent);
		}
	}

	private void OnInviteSent(string error, string message)
	{
		Loading.Hide();
	}

	public void ShowPlayers()
	{
		string allPlayers = string.Empty;
		if(data["n2"] != null) allPlayers = (string)data["n2"];
		if(data["n3"] != null) allPlayers += " ; " + (string)data["n3"];
		if(data["n4"] != null) allPlayers += " ; " + (string)data["n4"];
		MjRoomList.instance.showPlayer.Setup((string)data["n1"], allPlayers);
	}
}
