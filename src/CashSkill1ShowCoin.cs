/*
 * Animates one coin and credits its amount. SetShowCoin places the coin at a fixed point and
 * starts a coroutine. The coin first drifts toward a random spot inside the sprite's bounds for 1
 * to 2 seconds, then swings along an arc to the home transform. On arrival the coroutine plays a
 * sound, adds the coins to the save, shows floating text, refreshes the UI and hides the coin.
 */
using UnityEngine;
using System.Collections;

public class CashSkill1ShowCoin : MonoBehaviour
{
	public UISprite m_Aimlessly;
	public Transform m_HomePos;
	public Transform m_FixPos;

	private float m_ReturnTime;
	private double m_Coin;
	private Vector3 m_AimlesslyPos;

	public void SetShowCoin(double i_coin)
	{
		m_Coin = i_coin;

		// A random value from 10 to 20 divided by 10 gives a drift time of 1 to 2 seconds.
		m_ReturnTime = Random.Range(10f, 20f) / 10f;
		// The target is centred on zero and spans the sprite's width and height, with bounds from
		// integer halves.
		m_AimlesslyPos = new Vector3(Random.Range(0 - m_Aimlessly.width / 2, m_Aimlessly.width / 2)
			, Random.Range(0 - m_Aimlessly.height / 2, m_Aimlessly.height / 2), 0f);
		transform.localPosition = m_FixPos.localPosition;
		gameObject.SetActive(true);
		StartCoroutine(GoHome());
	}

	IEnumerator GoHome()
	{
		while(m_ReturnTime > 0f)
		{
			m_ReturnTime -= Time.deltaTime;
			// The lerp factor shrinks as the remaining time falls, so the drift slows toward its
			// end.
			transform.localPosition = Vector3.Lerp(transform.localPosition
				, m_AimlesslyPos, m_ReturnTime * Time.deltaTime);
			yield return new WaitForEndOfFrame();
		}

		Vector3 _Start = transform.position;
		Vector3 _End = m_HomePos.position;
		float m_Time = 0f;
		while(transform.position != m_HomePos.position)
		{
			// The arc centre is the midpoint, moved up to 1 unit toward its projection onto the
			// start–end direction. Slerp between the two offsets from that centre, with m_Time
			// growing each frame, bends the path.
			Vector3 _Center = (_Start + _End) * 0.5f;
			Vector3 _CentorP = Vector3.Project(_Center, _Start - _End);
			_Center = Vector3.MoveTowards(_Center, _CentorP, 1f);
			Vector3 riseRelCenter = _Start - _Center;
			Vector3 setRelCenter = _End - _Center;
			m_Time += Time.deltaTime;
			transform.position = Vector3.Slerp(riseRelCenter, setRelCenter, m_Time);
			transform.position += _Center;
			yield return new WaitForEndOfFrame();
		}

		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("OnCoin");
		// The coin is credited only after the arc loop finishes, so hiding the object earlier
		// means no coins are added.
		PXSave.earnCurrency(InGameCurrency.coin, m_Coin);
		FloatTextPanel.FloatShow(ACValue.instance.SetString(m_Coin), 20, 1, new Vector3(transform.localPosition.x + 100, transform.localPosition.y + 520, 0f), 3.5f, 2f); // 新字樣
		PxTapGameControl.instance.UpdateUI(null, null);
		gameObject.SetActive(false);
	}
}//end class
