using UnityEngine;
using System.Collections;

public class LevelSceneBG : MonoBehaviour {

	public static LevelSceneBG instance;

	//背景物件變數
	public BattleMapItem[] m_BGList;
	public BattleMapItem[] m_BossBG;
	public BattleMapItem   m_NowBGT;

	//設定父層
	public Transform m_MapList;
	public UISprite  m_MapScale;

	//地圖特效
	public GameObject m_Effect;
	public GameObject m_Dust;
	public GameObject m_MagicArray;
	public UITexture  m_Reflective;
	public UISprite   m_LevelMassageFrom;
	public UILabel    m_LevelMassageTxt;

	//warning
	public UISprite   m_WarningLine;
	public GameObject m_Warning;

	//boss圖
	public GFX        m_BossShow;

	//移動變數
	public float      m_scrollSpeed;
	public AnimationCurve m_LowerCurve;
	private float m_speedModifier;
	private float m_totalMovement;
	private bool  m_Active = false;
	private Coroutine m_LowerRoutine;
	private Coroutine m_AddRoutine;
	private int m_LowerKey = -1;

	/// <summary>
	/// 初始化
	/// </summary>
	public void Init(){
		instance = this;
	}

	/// <summary>
	/// 刷新
	/// </summary>
	void Update () {
		if(!m_Active)return;
		// Scroll speed is the base speed plus a modifier that SetSpeed eases in or out, so a zero
		// base still scrolls while the modifier is nonzero.
		float delta = Time.deltaTime * (this.m_scrollSpeed + this.m_speedModifier);

		//將總移動速度記錄下來
		this.m_totalMovement += delta;

		//移動地圖
		if(this.m_NowBGT!=null)
			this.m_NowBGT.UpdateMap(this.m_totalMovement);
	}

	/// <summary>
	/// 開啟關卡地圖
	/// </summary>
	public void LoadLevel(int i_level){
		m_Active = true;
		// Precondition: i_level must be a valid index into m_BGList; nothing here clamps it.
		m_NowBGT = Instantiate(m_BGList[i_level], Vector3.zero, Quaternion.identity, m_MapList);
		m_NowBGT.transform.localScale = new Vector3(1f,1f,1f);
		m_NowBGT.OpenMap(m_MapScale);
	}

	public void ExchangeLevel(int i_level){
		// The current map must already be open here, since CloseMap is called before any null
		// check.
		m_NowBGT.CloseMap();
		m_NowBGT = Instantiate(m_BGList[i_level], Vector3.zero, Quaternion.identity, m_MapList);
		m_NowBGT.transform.localScale = new Vector3(1f,1f,1f);
		m_NowBGT.OpenMap(m_MapScale);
	}

	public void LoadDailyBoss(){
		m_NowBGT.CloseMap();
		// The boss index wraps by the length of PxTapGameControl's m_DailyBoss, not m_BossBG, so
		// m_BossBG needs at least that many entries.
		m_NowBGT = Instantiate(m_BossBG[(int)((float)PXSave.instance.DailyBoss)%PxTapGameControl.instance.m_DailyBoss.Length], Vector3.zero, Quaternion.identity, m_MapList);
		m_NowBGT.transform.localScale = new Vector3(1f,1f,1f);
		m_NowBGT.OpenMap(m_MapScale);
	}

	public void ExitDailyBoss(int i_level){
		m_NowBGT.CloseMap();
		m_NowBGT = Instantiate(m_BGList[i_level], Vector3.zero, Quaternion.identity, m_MapList);
		m_NowBGT.transform.localScale = new Vector3(1f,1f,1f);
		m_NowBGT.OpenMap(m_MapScale);
	}

	//結束
	public void ExitLevel(){
		m_Active = false;
		// The open map is a copy; the m_BGList templates stay for the next LoadLevel.
		m_NowBGT.CloseMap();
	}

	public void SetSpeed(float i_speed, float i_timer){
		if(i_speed==0){
			// The key the last stop added is taken out first, so only this stop's key at i_timer
			// ends the shared curve.
			if(m_LowerKey>=0) m_LowerCurve.RemoveKey(m_LowerKey);
			m_LowerKey = m_LowerCurve.AddKey(i_timer, 0f);
			// A speed-up still easing in is stopped, or it would end by restoring its full speed.
			if(m_AddRoutine!=null) StopCoroutine(m_AddRoutine);
			// The ease-out starts from the modifier as it is right now, so stopping in the middle
			// of a speed-up scales down from that partial value.
			m_LowerRoutine = StartCoroutine(LowerSpeed(this.m_speedModifier, i_timer));
		}else{
			// A speed-up does not cancel an earlier AddSpeed, so two running at once both write
			// m_speedModifier until each finishes.
			m_AddRoutine = StartCoroutine(AddSpeed(i_speed, i_timer));
			if(m_LowerRoutine!=null){
				StopCoroutine(m_LowerRoutine);
				m_LowerRoutine = null;
			}
		}
	}

	IEnumerator AddSpeed(float i_speed, float i_timer){
		float n = 0;
		while(n<=i_timer){
			// n is used as the lerp fraction and is clamped to 1, so with i_timer above 1 the
			// target is reached after about one second and then held.
			m_speedModifier = Mathf.Lerp(this.m_speedModifier, i_speed, n);
			yield return new WaitForSeconds(0.1f);
			n += 0.1f;
		}
		this.m_speedModifier = i_speed;
	}

	IEnumerator LowerSpeed(float i_speed, float i_timer){
		float n = 0;
		while(n<=i_timer){
			// The curve is sampled in seconds from 0 to i_timer; with the added key at i_timer it
			// evaluates to 0, bringing the modifier down to 0.
			m_speedModifier = i_speed * m_LowerCurve.Evaluate(n);
			yield return new WaitForSeconds(0.1f);
			n += 0.1f;
		}
		this.m_speedModifier = 0f;
	}
}
