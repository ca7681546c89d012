/*
 * Requests the room list when shown and lays out one MjRoomItem per returned room below a
 * template, reusing earlier items before cloning new ones. The roomList pool only grows; items
 * past the current reply are hidden, and the scroll panel returns to its starting position after
 * each reply.
 */
using UnityEngine;
using ZalladexConnection;
using UnityEngine.UI;
using SimpleJSON;

public class MjRoomList : MBehaviour {
	public static MjRoomList instance;

	public UIPanel panel;
	public MjRoomItem template;

	public MjShowPlayer showPlayer;

	MjRoomItem[] roomList = new MjRoomItem[]{};
	Vector3 startPos;
	Vector2 startOffset;

	void Awake()
	{
		instance = this;
		startPos = transform.localPosition;
		startOffset = panel.clipOffset;
	}
	
	public void OnEnable()
	{
		Debug.Log("是否打開就執行");
		Loading.Show();
		CustomizeMatch.Mode = 0;
		MultiplayerNetwork.instance.ListRoom("11,12,13", "3,5,8", "0,2", OnRoomRetreived);
	}

	public void OnRoomRetreived(JSONClass json)
	{
		Loading.Hide();

		// An empty reply just hides every pooled item and leaves the panel where it is.
		if(json["rooms"].Count == 0 && roomList.Length > 0)
		{
			roomList.SetActive(false);
			return;
		}

		MjRoomItem[] newList = new MjRoomItem[json["rooms"].Count];

		for(int i = 0; i < newList.Length; i++)
		{
			if(i < roomList.Length) newList[i] = roomList[i];
			else
			{
				newList[i] = Instantiate(template);
				newList[i].transform.parent = template.transform.parent;
				newList[i].transform.localScale = template.transform.localScale;
				// Clones stack 120 units apart from the template, so index 2 sits 240 units below
				// it.
				newList[i].transform.localPosition = template.transform.localPosition + Vector3.up * -120f * i;
			}
			newList[i].Setup((JSONClass)json["rooms"][i]);
		}

		for(int i = newList.Length; i < roomList.Length; i++)
		{
			roomList[i].SetActive(false);
		}

		// A shorter reply reuses only the first items, so the list keeps the hidden rest for reuse.
		if(newList.Length > roomList.Length) roomList = newList;

		//reset panel position
		if(transform != null)
		{
			transform.localPosition = startPos;
			panel.clipOffset = startOffset;
		}
	}
}
