/*
 * Works out the coins earned while offline when the object starts, and hides it at once if the
 * amount is zero. On click it sprays the coins, posts a notice and hides itself.
 */
using UnityEngine;
using System;
using ZallaDexLogin;
using DarkTonic.MasterAudio;

public class OfflineCoin : MonoBehaviour {
	
	private double m_OfflineMoney;

	void Start () {
		UIEventListener.Get (this.gameObject).onClick    = Receive;

		//取得每小時收益公式 GET: 每小時收益
		double MoneyPlus = 18.5 * Math.Pow(1.57f,Mathf.Min(PXSave.instance.NowLevel+1,156)) * Math.Pow(1.17f,Mathf.Max(0,PXSave.instance.NowLevel+1-156));
		m_OfflineMoney = Math.Ceiling (MoneyPlus * (0.020f + 0.00045f * Mathf.Min (PXSave.instance.NowLevel+1,150)));

		double _AllDPS     = PetForm.instance.GetAllDPS();
		TimeSpan OfflineTime = GameServer.ServerTime.Subtract(PXSave.instance.OfflineCoin);
		// Offline seconds are capped at 259200, which is three days, and split into units of
		// MoneyPlus/DPS seconds, with a unit of at least 1 second. For example, 3600 s at a ratio
		// of 10 gives 360 units.
		m_OfflineMoney     = Math.Ceiling(Math.Floor (Math.Min (OfflineTime.TotalSeconds, 3 * 24 * 60 * 60) / Math.Max (MoneyPlus / _AllDPS, 1))*m_OfflineMoney*(1f+ArtifactForm.instance.m_AFAddCoin_On/100f));
		if (m_OfflineMoney == 0) {
			this.gameObject.SetActive(false);
		}
	}

	private void Receive (GameObject i_go) {
		int coinNum    = m_OfflineMoney>10?10:(int)m_OfflineMoney;
		MasterAudio.PlaySoundAndForget ("OffCoin");
		SprayCGValue.insinstance.SetCoin (coinNum, m_OfflineMoney, gameObject);
		//離線金幣獲得通知
		TextEffect.Notice (TextLocalization.Language.text("cohtap126") +" "+ ACValue.instance.SetString(m_OfflineMoney)+" "+TextLocalization.Language.text("coin"));
		this.gameObject.SetActive(false);
	}

}
