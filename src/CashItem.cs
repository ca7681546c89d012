/*
 * Drives one shop entry that triggers a paid skill, chosen by m_CashNumber from 0 to 5.
 * SetCashItem fills in the labels, sets m_FreeMode and works out the gem price, from the server
 * exchange rate table or, for entry 4, from remaining skill time. OnCashSkill reads m_FreeMode. In
 * free mode it spends a local charge directly or asks the server to use an owned item. Otherwise
 * it checks gems, buys the item, then uses it through a chain of server callbacks. Every
 * successful path ends with StartSkill and a fresh SetCashItem, which updates the shown counts and
 * price.
 */
using UnityEngine;
using ZallaDexLogin;

public class CashItem : MonoBehaviour
{
	/// <summary>
	/// Selects which branch each switch takes; values outside 0 to 5 leave the labels untouched and
	/// make clicks do nothing beyond the loading indicator.
	/// </summary>
	public int m_CashNumber;
	public UILabel m_CashName;
	public UILabel m_Txt;
	public GameObject m_Btn;

	public GameObject m_GemValue;
	public GameObject m_FreeValue;
	public UILabel m_FreeCountTxt;
	public UILabel m_GemTxt;


	/// <summary>
	/// Also set in the inspector: if no exchange rate row matches, the entry keeps this value or
	/// the one left from an earlier refresh.
	/// </summary>
	public int m_SpendGem;
	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(m_Btn).onClick = OnCashSkill;
	}	

	/// <summary>
	/// Refreshing on every enable keeps m_FreeMode and the price current before the player can
	/// click.
	/// </summary>
	void OnEnable()
	{
		SetCashItem();	
	}
	/// <summary>
	/// Chosen by SetCashItem and read by OnCashSkill; true when either the local or the server-item
	/// count for this entry is positive.
	/// </summary>
	private bool m_FreeMode;

	public void SetCashItem()
	{
		switch(m_CashNumber)
		{
			case 0:			

			// The cost grows by 1.57 per level up to level 156 and by 1.17 per level beyond it. At
			// NowLevel 0 this gives 18.5 × 1.57 = 29.045.
			double price=18.5 * System.Math.Pow(1.57, Mathf.Min(PXSave.instance.NowLevel + 1, 156)) * System.Math.Pow(1.17,Mathf.Max(0, PXSave.instance.NowLevel + 1 - 156));
			// The displayed amount is the price times a factor that grows with level and is capped
			// at level 150, rounded up and times 5000. At NowLevel 0: 29.045 × 0.02045 ≈ 0.594,
			// rounded up to 1, giving 5000.
			double n = System.Math.Ceiling(price * (0.02 + 0.00045 * Mathf.Min(PXSave.instance.NowLevel + 1,150))) * 5000;

			m_CashName.text = TextLocalization.Language.text("cohtap200");
			m_Txt.text = "[921C15FF]" + TextLocalization.Language.text("cohtap201") + "[-] [F6FF0FFF]" + ACValue.instance.SetString(n) + "[-]";

			// Free mode applies when either count is positive; the label shows their sum.
			if((int)PxTapGameControl.instance.m_CashItem01 > 0 || (int)PxTapGameControl.instance.m_ItemCashItem01 > 0)
			{
				m_GemValue.SetActive(false);
				m_FreeValue.SetActive(true);
				m_FreeCountTxt.text = "x " + (PxTapGameControl.instance.m_CashItem01 + PxTapGameControl.instance.m_ItemCashItem01);
				m_FreeMode = true;
			}
			else
			{
				m_GemValue.SetActive(true);
				m_FreeValue.SetActive(false);
				// Rows are matched by readme equal to the entry number as text. If several rows
				// match, the last one wins.
				for(int i = 0; i < ZallaDexLogin.GameServer.ExchangeRate.Length; ++i)
				{
					if(ZallaDexLogin.GameServer.ExchangeRate[i].readme == m_CashNumber.ToString())
					{
						m_SpendGem = ZallaDexLogin.GameServer.ExchangeRate[i].pay;
					}
				}
				m_GemTxt.text = m_SpendGem.ToString();
				m_FreeMode = false;
			}

			break;
			case 1:
			m_CashName.text = TextLocalization.Language.text("cohtap202");
			m_Txt.text = TextLocalization.Language.text("cohtap203");
			if((int)PxTapGameControl.instance.m_CashItem02 > 0 || (int)PxTapGameControl.instance.m_ItemCashItem02 > 0)
			{
				m_GemValue.SetActive(false);
				m_FreeValue.SetActive(true);
				m_FreeCountTxt.text = "x " + (PxTapGameControl.instance.m_CashItem02 + PxTapGameControl.instance.m_ItemCashItem02);
				m_FreeMode = true;
			}
			else
			{
				m_GemValue.SetActive(true);
				m_FreeValue.SetActive(false);
				for(int i = 0; i < ZallaDexLogin.GameServer.ExchangeRate.Length; ++i)
				{
					if(ZallaDexLogin.GameServer.ExchangeRate[i].readme == m_CashNumber.ToString())
					{
						m_SpendGem = ZallaDexLogin.GameServer.ExchangeRate[i].pay;
					}
				}
				m_GemTxt.text = m_SpendGem.ToString();
				m_FreeMode = false;
			}
			break;

			case 2:
			m_CashName.text = TextLocalization.Language.text("cohtap204");
			m_Txt.text = TextLocalization.Language.text("cohtap205");
			if((int)PxTapGameControl.instance.m_CashItem03 > 0 || (int)PxTapGameControl.instance.m_ItemCashItem03 > 0)
			{
				m_GemValue.SetActive(false);
				m_FreeValue.SetActive(true);
				m_FreeCountTxt.text = "x " + (PxTapGameControl.instance.m_CashItem03 + PxTapGameControl.instance.m_ItemCashItem03);
				m_FreeMode = true;
			}
			else
			{
				m_GemValue.SetActive(true);
				m_FreeValue.SetActive(false);
				for(int i = 0; i < ZallaDexLogin.GameServer.ExchangeRate.Length; ++i)
				{
					if(ZallaDexLogin.GameServer.ExchangeRate[i].readme == m_CashNumber.ToString())
					{
						m_SpendGem = ZallaDexLogin.GameServer.ExchangeRate[i].pay;
					}
				}
				m_GemTxt.text = m_SpendGem.ToString();
				m_FreeMode = false;
			}
			break;

			case 3:
			m_CashName.text = TextLocalization.Language.text("cohtap206");
			m_Txt.text = TextLocalization.Language.text("cohtap207");
			if((int)PxTapGameControl.instance.m_CashItem04 > 0 || (int)PxTapGameControl.instance.m_ItemCashItem04 > 0)
			{
				m_GemValue.SetActive(false);
				m_FreeValue.SetActive(true);
				m_FreeCountTxt.text = "x " + (PxTapGameControl.instance.m_CashItem04 + PxTapGameControl.instance.m_ItemCashItem04);
				m_FreeMode = true;
			}
			else
			{
				m_GemValue.SetActive(true);
				m_FreeValue.SetActive(false);
				for(int i = 0; i < ZallaDexLogin.GameServer.ExchangeRate.Length; ++i)
				{
					if(ZallaDexLogin.GameServer.ExchangeRate[i].readme == m_CashNumber.ToString())
					{
						m_SpendGem = ZallaDexLogin.GameServer.ExchangeRate[i].pay;
					}
				}
				m_GemTxt.text = m_SpendGem.ToString();
				m_FreeMode = false;
			}
			break;

			case 4:
			m_CashName.text = TextLocalization.Language.text("cohtap208");
			m_Txt.text = TextLocalization.Language.text("cohtap209");

			// Entry 4 prices itself from skill time instead of the exchange rate table, and it
			// does so before the free check, so the collider rule below applies in both modes.
			double n2 = 0;
			for(int i = 0; i < PxTapGameControl.instance.m_Clontrol.m_OtherItemField.m_CashItem.Length; ++i)
			{
				// Only skills in state 3 count. Each adds the minutes from server time to its
				// usage time, which is negative if that time has passed.
				if(HeroSkillForm.instance.GetSkillState(i) == 3)
				{
					System.DateTime time = System.Convert.ToDateTime(HeroSkillForm.instance.GetUsageTime(i));
					System.TimeSpan span = time.Subtract(GameServer.ServerTime);
					n2 += span.TotalMinutes;
				}
			}

			// Zero or negative total minutes give a price of 0. Otherwise the price is
			// 20·log10(minutes), at least 1. For example, 100 minutes give 40, and 0.5 minutes
			// give a negative log that is raised to 1.
			m_SpendGem = n2 > 0 ? (int)System.Math.Max(20 * System.Math.Log10(n2), 1) : 0;

			if((int)PxTapGameControl.instance.m_CashItem05 > 0 || (int)PxTapGameControl.instance.m_ItemCashItem05 > 0)
			{
				m_GemValue.SetActive(false);
				m_FreeValue.SetActive(true);
				m_FreeCountTxt.text = "x " + (PxTapGameControl.instance.m_CashItem05 + PxTapGameControl.instance.m_ItemCashItem05);
				m_FreeMode = true;
			}
			else
			{
				m_GemValue.SetActive(true);
				m_FreeValue.SetActive(false);

				m_GemTxt.text = m_SpendGem.ToString();
				m_FreeMode = false;
			}

			// A price of 0 disables the button's collider, so the entry cannot be clicked even in
			// free mode.
			m_Btn.GetComponent<BoxCollider>().enabled = m_SpendGem > 0;
			break;

			case 5:
			m_CashName.text = TextLocalization.Language.text("cohtap211");
			m_Txt.text = TextLocalization.Language.text("cohtap212");
			if((int)PxTapGameControl.instance.m_CashItem06 > 0 || (int)PxTapGameControl.instance.m_ItemCashItem06 > 0)
			{
				m_GemValue.SetActive(false);
				m_FreeValue.SetActive(true);
				m_FreeCountTxt.text = "x " + (PxTapGameControl.instance.m_CashItem06 + PxTapGameControl.instance.m_ItemCashItem06);
				m_FreeMode = true;
			}
			else
			{
				m_GemValue.SetActive(true);
				m_FreeValue.SetActive(false);
				for(int i = 0; i < ZallaDexLogin.GameServer.ExchangeRate.Length; ++i)
				{
					if(ZallaDexLogin.GameServer.ExchangeRate[i].readme == m_CashNumber.ToString())
					{
						m_SpendGem = ZallaDexLogin.GameServer.ExchangeRate[i].pay;
					}
				}
				m_GemTxt.text = m_SpendGem.ToString();
				m_FreeMode = false;
			}
			break;
		}
	}

	/// <summary>
	/// Entries 0 and 1 are blocked by flags, and entries 2, 3 and 5 while server time is before
	/// their end time. Entry 4 has no guard here. A blocked click returns before the loading
	/// indicator is shown.
	/// </summary>
	private void OnCashSkill(GameObject i_go)
	{
		if(m_CashNumber == 0 && PxTapGameControl.instance.m_isCashSkill1)
		{
			TextEffect.Notice(TextLocalization.Language.text("og"));
			return;
		}
		if(m_CashNumber == 1 && PxTapGameControl.instance.m_isCashSkill2)
		{
			TextEffect.Notice(TextLocalization.Language.text("og"));
			return;
		}
		if(m_CashNumber == 2 && GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillTouchOverTime)
		{
			TextEffect.Notice(TextLocalization.Language.text("og"));
			return;
		}
		if(m_CashNumber == 3 && GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillPetNotDeathOverTime)
		{
			TextEffect.Notice(TextLocalization.Language.text("og"));
			return;
		}
		if(m_CashNumber == 5 && GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime)
		{
			TextEffect.Notice(TextLocalization.Language.text("og"));
			return;
		}
		// From here every path must hide the loading indicator: the local free branch does it
		// below, and the other branches do it in the callbacks or on the cannot-afford path.
		Loading.WaitShow();

		if(m_FreeMode)
		{
			switch(m_CashNumber)
			{
				case 0:
				// Local charges are spent first with no server call. Only when they are gone does
				// the server-owned item get used, and its count is lowered in CheckFreeItemServer.
				if(PxTapGameControl.instance.m_CashItem01 > 0)
				{
					PxTapGameControl.instance.m_CashItem01--;
				}
				else
				{
					// Returns at once; the loading indicator, the count and the skill start are
					// all handled in CheckFreeItemServer.
					GameServer.itemQuery(new ItemQuery(ItemAction.use, "101", 1),
						new ZallaDexProfileCallback(CheckFreeItemServer));
					return;
				}
				break;
				case 1:
				if(PxTapGameControl.instance.m_CashItem02 > 0)
				{
					PxTapGameControl.instance.m_CashItem02--;
				}
				else
				{
					GameServer.itemQuery(new ItemQuery(ItemAction.use, "111", 1),
						new ZallaDexProfileCallback(CheckFreeItemServer));
					return;
				}
				break;
				case 2:
				if(PxTapGameControl.instance.m_CashItem03 > 0)
				{
					PxTapGameControl.instance.m_CashItem03--;
				}
				else
				{
					GameServer.itemQuery(new ItemQuery(ItemAction.use, "121", 1),
						new ZallaDexProfileCallback(CheckFreeItemServer));
					return;
				}
				break;
				case 3:
				if(PxTapGameControl.instance.m_CashItem04 > 0)
				{
					PxTapGameControl.instance.m_CashItem04--;
				}
				else
				{
					GameServer.itemQuery(new ItemQuery(ItemAction.use, "131", 1),
						new ZallaDexProfileCallback(CheckFreeItemServer));
					return;
				}
				break;
				case 4:
				if(PxTapGameControl.instance.m_CashItem05 > 0)
				{
					PxTapGameControl.instance.m_CashItem05--;
				}
				else
				{
					GameServer.itemQuery(new ItemQuery(ItemAction.use, "141", 1),
						new ZallaDexProfileCallback(CheckFreeItemServer));
					return;
				}
				break;
				case 5:
				if(PxTapGameControl.instance.m_CashItem06 > 0)
				{
					PxTapGameControl.instance.m_CashItem06--;
				}
				else
				{
					GameServer.itemQuery(new ItemQuery(ItemAction.use, "151", 1),
						new ZallaDexProfileCallback(CheckFreeItemServer));
					return;
				}
				break;
			}

			Loading.Hide();
			PxTapGameControl.instance.UIUpdateNOW();
			PXHUD.instance.AllUpdateHUD();
			PxTapGameControl.instance.StartSkill(m_CashNumber);
			SetCashItem();
		}
		else
		{
			// This is only a local affordability check; gems are deducted in CheckGemItemServer
			// after both server calls succeed.
			if(PXSave.canAfford(new ItemCost(InGameCurrency.gem, m_SpendGem)))
			{
				// The item id is "1", the entry number, then "1"; entry 2 gives "121". These are
				// the same ids the free branch uses.
				string item = ("1" + m_CashNumber + "1").ToString();
				GameServer.itemQuery(new ItemQuery(ItemAction.buy, item, 1),
					new ZallaDexProfileCallback(BuyCashItem));
			}
			else
			{
				TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
				Loading.Hide();
			}
		}
	}		

	/// <summary>
	/// First callback of the gem path. On success it immediately uses the item it just bought, with
	/// CheckGemItemServer as the next step.
	/// </summary>
	private void BuyCashItem(string err, string message)
	{
		if(err != null)
		{
			// This one error string gets its own notice; every other error gets a generic one.
			// Both end the flow without spending gems.
			if (err == "Invalid result length0")
			{
				TextEffect.Notice(TextLocalization.Language.text("cohtap800"));
			}
			else
			{
				TextEffect.Notice(TextLocalization.Language.text("EMtxt013"));
			}
			Loading.Hide();
			return;
		}
		string item = ("1" + m_CashNumber + "1").ToString();
		GameServer.itemQuery(new ItemQuery(ItemAction.use, item, 1),
			new ZallaDexProfileCallback(CheckGemItemServer));
	}

	/// <summary>
	/// Final step of the gem path. Only after the buy and use calls both succeed does it deduct
	/// m_SpendGem and start the skill.
	/// </summary>
	private void CheckGemItemServer(string err, string message)
	{
		Loading.Hide();

		if(err != null)
		{
			TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
			return;
		}

		// Entry 4 also reports the gem spend to the server stats; its callback does nothing with
		// the result.
		if(m_CashNumber == 4)
		{
			GameServer.statsQuery(new StatsQuery(StatsAction.spend, "gem", m_SpendGem),
				new ZallaDexProfileCallback(Cashskill4));
		}


		// Uses the m_SpendGem worked out by the last SetCashItem, so a refresh between click and
		// reply changes the amount charged.
		PXSave.pay(InGameCurrency.gem, m_SpendGem);
		PxTapGameControl.instance.UIUpdateNOW();
		PXHUD.instance.AllUpdateHUD();
		PxTapGameControl.instance.StartSkill(m_CashNumber);
		SetCashItem();
	}

	private void Cashskill4(string err, string message)
	{

	}

	/// <summary>
	/// Final step when server-owned free items are used. On success it lowers the matching
	/// server-item count before starting the skill; on error the count is left unchanged.
	/// </summary>
	private void CheckFreeItemServer(string err, string message)
	{
		Loading.Hide();

		if(err != null)
		{
			TextEffect.Notice(TextLocalization.Language.text("confirmResumeGame"));
			return;
		}

		switch(m_CashNumber)
		{
			case 0:
			PxTapGameControl.instance.m_ItemCashItem01--;
			break;
			case 1:
			PxTapGameControl.instance.m_ItemCashItem02--;
			break;
			case 2:
			PxTapGameControl.instance.m_ItemCashItem03--;
			break;
			case 3:
			PxTapGameControl.instance.m_ItemCashItem04--;
			break;
			case 4:
			PxTapGameControl.instance.m_ItemCashItem05--;
			break;
			case 5:
			PxTapGameControl.instance.m_ItemCashItem06--;
			break;
		}

		PxTapGameControl.instance.UIUpdateNOW();
		PXHUD.instance.AllUpdateHUD();
		PxTapGameControl.instance.StartSkill(m_CashNumber);
		SetCashItem();
	}
}//end class
