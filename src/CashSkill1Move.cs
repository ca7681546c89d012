/*
 * Plays a coin drop. The object eases down to y 0, releases a set number of pooled coin objects
 * that each carry an equal share of the amount, then eases back up to y 400 and hides. Init must
 * run once before Move, because it builds the pool and hides the object.
 */
using UnityEngine;
using System.Collections;

public class CashSkill1Move : MonoBehaviour
{
	private double m_Coin;
	public int m_ShowQuantity;
	public CashSkill1ShowCoin m_CoinObj;
	private CashSkill1ShowCoin[] m_CoinObjs;

	public void Init()
	{
		// Index 0 reuses the template itself, and the clones are parented to this object's parent,
		// so the pool holds exactly m_ShowQuantity coins.
		m_CoinObjs = new CashSkill1ShowCoin[m_ShowQuantity];
		for(int i = 0; i < m_ShowQuantity; ++i)
		{
			if(i > 0)
			{
				m_CoinObjs[i] = Instantiate(m_CoinObj
					, gameObject.transform.parent);
				m_CoinObjs[i].gameObject.SetActive(false);
			}
			else
			{
				m_CoinObjs[0] = m_CoinObj;
				m_CoinObjs[0].gameObject.SetActive(false);
			}
		}
		gameObject.SetActive(false);
	}

	public void Move(double i_money)
	{
		m_Coin = i_money;
		for(int i = 0; i < m_ShowQuantity; ++i)
		{
			m_CoinObjs[i].transform.position = Vector3.zero;
			m_CoinObjs[i].gameObject.SetActive(false);
		}
		gameObject.SetActive(true);
		StartCoroutine(MoveGo());
	}

	IEnumerator MoveGo()
	{
		Vector3 _Pos = transform.localPosition;
		// Each fixed step covers a quarter of the remaining distance; a start at y 400 goes 300,
		// 225, 168.75 and so on. A start already at or below 0.001 skips this phase.
		while(_Pos.y > 0.001f)
		{
			transform.localPosition = Vector3.Lerp(_Pos, new Vector3(_Pos.x, 0f, 0f), 0.25f);
			_Pos = transform.localPosition;
			yield return new WaitForFixedUpdate();
		}

		for(int i = 0; i < m_ShowQuantity; ++i)
		{
			// Coins start one frame apart, each with an equal share; 1000 over 5 coins gives 200
			// each.
			m_CoinObjs[i].SetShowCoin(m_Coin / m_ShowQuantity);
			yield return new WaitForEndOfFrame();
		}

		while(_Pos.y < 399.999f)
		{
			transform.localPosition = Vector3.Lerp(_Pos, new Vector3(_Pos.x, 400f, 0f), 0.1f);
			_Pos = transform.localPosition;
			yield return new WaitForFixedUpdate();
		}

		gameObject.SetActive(false);
	}
}//end class
