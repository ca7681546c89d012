/*
 * Shows the detail panel for one owned artifact and lets the player return it for TransCrystal at
 * a gem cost. OpenUI fills the labels from the ArtifactForm data table and owned table, then works
 * out the refund in m_af and the cost in m_gem. The click handler registered in Start spends m_gem
 * and removes the owned row by shifting later rows forward in ArtifactForm and EquipmentFrom. It
 * then recomputes every owned row's DPS through SetAbility, rebuilds the artifact list and credits
 * m_af. OpenUI must run before a click, because the click reads the row index, artifact id and
 * amounts that OpenUI stored.
 */
using UnityEngine;
using GameSecurity;
using System;

public class AFInfo : MonoBehaviour {

	/// <summary>
	/// Icon whose sprite name and size SetIcon picks from the artifact id.
	/// </summary>
	public UISprite m_AFIcon;
	public UILabel m_AFName;
	/// <summary>
	/// Level label; OpenUI adds the bonus levels in brackets only when the data row's column 3
	/// exceeds 9000.
	/// </summary>
	public UILabel m_AFLv;
	/// <summary>
	/// Current effect text from NowResult1; m_NextR1 holds the per-level gain from NextResult1.
	/// </summary>
	public UILabel m_R1;
	/// <summary>
	/// Current DPS percentage line; m_NextR2 holds the DPS gained per level.
	/// </summary>
	public UILabel m_R2;
	public UILabel m_NextR1;
	public UILabel m_NextR2;
	/// <summary>
	/// Refund label built from m_af after OpenUI computes it.
	/// </summary>
	public UILabel m_ReturnAF;
	public UILabel m_GemTxt;
	/// <summary>
	/// Return button; Start routes its click to OnReturnAFClick.
	/// </summary>
	public GameObject m_Btn;
	/// <summary>
	/// TransCrystal refund set by OpenUI and paid by OnReturnAFClick, so it always reflects the
	/// most recent OpenUI call.
	/// </summary>
	double m_af;
	/// <summary>
	/// Gem cost set by OpenUI; it is already floored, so it holds a whole number.
	/// </summary>
	double m_gem;

	/// <summary>
	/// Row index into the owned table, used as the first argument of GetAFHave and as the
	/// m_AFPoints index; it is not the artifact id.
	/// </summary>
	int m_AFItemNumber;
	/// <summary>
	/// Artifact id, used as the GetAFData row and as the case chosen in SetIcon, NowResult1 and
	/// SetAbility.
	/// </summary>
	int m_AFNumber;

	void Start()
	{
		// Plain assignment to onClick, so this handler replaces any earlier one on the button
		// instead of adding to it.
		UIEventListener.Get(m_Btn).onClick = OnReturnAFClick;
	}
	
	/// <summary>
	/// Returns the row that OpenUI stored. It checks the cost first, then removes the row and
	/// recomputes derived state, refreshes the list UI, and settles currency last. The gem check
	/// runs before anything changes, so a player who cannot pay loses nothing and the panel stays
	/// open.
	/// </summary>
	void OnReturnAFClick(GameObject i_go)
	{
		// m_gem comes from the last OpenUI call; this notice and early return are the only exit
		// that leaves the owned table untouched.
		if(! PXSave.canAfford(new ItemCost(InGameCurrency.gem, m_gem)))
		{
			TextEffect.Notice(TextLocalization.Language.text("cannotAffordGem"));
			return;
		}

		// The owned count drops by one before the rows shift and before SetAbility and the refresh
		// loops walk the owned rows.
		ArtifactForm.instance.m_AFHaveCount --;

		// When the returned row is the last one the shift loop below does not run, so this line
		// alone clears its equipment points.
		EquipmentFrom.instance.m_AFPoints[m_AFItemNumber] = 0;

		// This closes the gap left by the returned item by moving each later row one place toward
		// the front, across all three columns and with its equipment points. For example, with 5
		// owned and item 1 returned, the count becomes 4 and rows 2, 3 and 4 move to 1, 2 and 3.
		for(int i=m_AFItemNumber; i<ArtifactForm.instance.GetAFHaveCount(); i++)
		{
			// Columns follow their use in OpenUI: 0 is parsed as the artifact id, 1 is localized
			// as the name and 2 is the level.
			for(int o=0; o<3; o++)
			{
				ArtifactForm.instance.m_AFHave[i, o] = ArtifactForm.instance.m_AFHave[i+1, o];
			}
			// Points move with their row so that EquipmentFrom stays index-aligned with the owned
			// table.
			EquipmentFrom.instance.m_AFPoints[i] = EquipmentFrom.instance.m_AFPoints[i+1];
			// Zeroing the source after each move leaves the vacated slot past the new end with no
			// points.
			EquipmentFrom.instance.m_AFPoints[i+1] = 0;
		}

		// Runs after the shift so that SetAbility's per-row DPS uses the moved rows and points;
		// calling it earlier would compute m_DPS against the old order.
		SetAbility(m_AFNumber);

		// Closes slots 0 through 29 first, so the slot that held the now-removed last row stays
		// closed after the owned rows are redrawn.
		for(int i=0; i<30; i++)
		    PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].CloseUI();

		// Refills only the owned slots, passing each row's artifact id parsed from column 0.
		for(int i=0; i<ArtifactForm.instance.GetAFHaveCount(); i++)
		    PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[i].SetInfor(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)));

		// The owned count has changed, so the buy item's spend label is refreshed here.
		PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFBuyItem.SetSpendLabel();

		// Credits the refund locally and then reports the same amount to the game server. The
		// callback hands the server's answer to NowUpdateUI.
		PXSave.earnCurrency(InGameCurrency.TransCrystal, m_af);
		ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.earn, "TransCrystal", m_af),
		    new ZallaDexLogin.ZallaDexProfileCallback(PxTapGameControl.instance.NowUpdateUI));

		// Deducts the gems that were checked at the start and reports the spend the same way.
		PXSave.pay(InGameCurrency.gem, m_gem);
		ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.spend, "gem", m_gem),
		    new ZallaDexLogin.ZallaDexProfileCallback(PxTapGameControl.instance.NowUpdateUI));

		// Hides the panel; OpenUI is what shows it again.
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Stores the row index and artifact id for the click handler, fills every label, computes the
	/// refund and cost, and shows the panel. Each GetAFData and GetAFHave value is parsed from a
	/// string, so it must hold a number in the expected format or int.Parse and float.Parse will
	/// throw.
	/// </summary>
	public void OpenUI(int i_AFNumber, int i_ItemNumber)
	{
		m_AFItemNumber = i_ItemNumber;
		m_AFNumber = i_AFNumber;
		
		// SetIcon leaves the previous sprite in place for any id outside 0 to 29.
		SetIcon(i_AFNumber);

		// The name shown is column 1 of the owned row run through localization.
		m_AFName.text = TextLocalization.Language.text(ArtifactForm.instance.GetAFHave(i_ItemNumber, 1));

		// There are three cases. With a hero buff and a column-3 value over 9000, the bonus
		// includes the buff and is shown in blue; with equipment points but no buff, a plain
		// bracket is shown; otherwise only the level is shown.
		if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0 && int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
        {
			// "[0077FF]" starts NGUI colour markup and "[-]" ends it. For example, level 3 with 1
			// point, 2 shared points and buff 1 displays "3([0077FF]+4[-])".
			m_AFLv.text = ArtifactForm.instance.GetAFHave(i_ItemNumber, 2) + "([0077FF]+" + 
		    (EquipmentFrom.instance.m_AFPoints[i_ItemNumber] + EquipmentFrom.instance.m_AllAFPoints + HeroForm.instance.m_ChangeBuffAFLeveUp ) + "[-])";
        }
        else if((EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
			&& (int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000))
			m_AFLv.text = ArtifactForm.instance.GetAFHave(i_ItemNumber, 2) + "(+" + (EquipmentFrom.instance.m_AFPoints[i_ItemNumber] + EquipmentFrom.instance.m_AllAFPoints ) + ")";
		else m_AFLv.text = ArtifactForm.instance.GetAFHave(i_ItemNumber, 2);

		// Both effect strings come from the artifact id; either is null for an id outside 0 to 29.
		m_R1.text = NowResult1(i_AFNumber, i_ItemNumber);
		m_NextR1.text = NextResult1(i_AFNumber, i_ItemNumber);

		// DPS at the current level is column 5 plus one step of column 7 per level above 1. For
		// example, column 5 = 10, level 4 and column 7 = 5 give 10 + 3 × 5 = 25.
		int Result = int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 5)) + (int.Parse(ArtifactForm.instance.GetAFHave(i_ItemNumber, 2)) -1 ) * int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7));
		// Bonus DPS is the total bonus levels times column 7. For example, 2 points, 1 shared
		// point and no buff with column 7 = 5 give 3 × 5 = 15.
		int uPoint = (EquipmentFrom.instance.m_AFPoints[i_ItemNumber] + EquipmentFrom.instance.m_AllAFPoints + HeroForm.instance.m_ChangeBuffAFLeveUp) * int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 7));

		// The tests and colour follow the level label. In the example above, with points and no
		// buff, the line reads "+25(+15)% " followed by the localized text.
		if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0 && int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
			m_R2.text = "+" + Result + "([0077FF]+" + uPoint + "[-])% " + TextLocalization.Language.text("cohtap032");
        else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
		{
			// If equipment points exist but column 3 is not above 9000, the bonus is left out and
			// the line matches the no-bonus form.
			if (int.Parse(ArtifactForm.instance.GetAFData(m_AFNumber, 3)) > 9000)
				m_R2.text = "+" + Result + "(+" + uPoint + ")% " + TextLocalization.Language.text("cohtap032");
			else m_R2.text = "+" + Result + "%" + TextLocalization.Language.text("cohtap032");
		}
		else m_R2.text = "+" + Result + "%" + TextLocalization.Language.text("cohtap032");

		// Shows how much DPS one more level adds: column 7 as an integer, followed by "% DPS".
		m_NextR2.text = "+" + int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 7)) + "% DPS";

		// Uses the owned count from before the return. For example, 2 owned gives Floor(2 × 1.35²)
		// = Floor(3.645) = 3.
		m_af = Math.Floor(ArtifactForm.instance.GetAFHaveCount()*Math.Pow(1.35, ArtifactForm.instance.GetAFHaveCount()));

		// Adds one term per level from 2 up to the row's level, so a level-1 artifact adds
		// nothing. For example, column 8 = 0.7 and column 9 = 2 at level 3 add Round(2.8) = 3 and
		// Round(6.3) = 6, giving a total of 12. Math.Round rounds halves to the nearest even
		// number.
		for(int i=2; i<=int.Parse(ArtifactForm.instance.GetAFHave(i_ItemNumber,2)); i++)
			m_af += Math.Round(double.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 8))*Math.Pow(i, double.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 9))));

		// 5 raised to log10(x) equals x raised to about 0.699, so the cost grows more slowly than
		// the refund. For example, a refund of 100 gives 35 + 25 = 60 gems. If m_af were 0, Log10
		// would give negative infinity, Pow would return 0 and the cost would be 35.
		m_gem = Math.Floor(35+Math.Pow(5, Math.Log10(m_af)));

		// The amount is formatted by ACValue.SetString and placed after the localized "earn" text.
		m_ReturnAF.text = TextLocalization.Language.text("earn") + " " + ACValue.instance.SetString(m_af);
		// The cost is whole gems, so the label shows what canAfford and pay use.
		m_GemTxt.text = ((int)m_gem) + string.Empty;

		// The panel is shown only after every label and amount is set.
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Maps artifact ids 0 to 29 to a sprite name and its pixel size; any other id changes nothing.
	/// </summary>
	void SetIcon(int i_AFNumber)
	{
		    if(i_AFNumber == 0){ m_AFIcon.height = 82; m_AFIcon.width = 60; m_AFIcon.spriteName = "IT3027"; }
	   else if(i_AFNumber == 1){ m_AFIcon.height = 83; m_AFIcon.width = 60; m_AFIcon.spriteName = "IT3028"; }
	   else if(i_AFNumber == 2){ m_AFIcon.height = 86; m_AFIcon.width = 43; m_AFIcon.spriteName = "IT3057"; }
	   else if(i_AFNumber == 3){ m_AFIcon.height = 73; m_AFIcon.width = 70; m_AFIcon.spriteName = "IT3029"; }
	   else if(i_AFNumber == 4){ m_AFIcon.height = 85; m_AFIcon.width = 70; m_AFIcon.spriteName = "IT3058"; }
	   else if(i_AFNumber == 5){ m_AFIcon.height = 60; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT3026"; }
	   else if(i_AFNumber == 6){ m_AFIcon.height = 74; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT3069"; }
	   else if(i_AFNumber == 7){ m_AFIcon.height = 77; m_AFIcon.width = 65; m_AFIcon.spriteName = "IT3031"; }
	   else if(i_AFNumber == 8){ m_AFIcon.height = 77; m_AFIcon.width = 60; m_AFIcon.spriteName = "IT3056"; }
	   else if(i_AFNumber == 9){ m_AFIcon.height = 70; m_AFIcon.width = 70; m_AFIcon.spriteName = "IT3030"; }
	   else if(i_AFNumber == 10){ m_AFIcon.height = 77; m_AFIcon.width = 70; m_AFIcon.spriteName = "IT3060"; }
	   else if(i_AFNumber == 11){ m_AFIcon.height = 80; m_AFIcon.width = 55; m_AFIcon.spriteName = "IT1004"; }
	   else if(i_AFNumber == 12){ m_AFIcon.height = 66; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT3020"; }
	   else if(i_AFNumber == 13){ m_AFIcon.height = 76; m_AFIcon.width = 90; m_AFIcon.spriteName = "IT3070"; }
	   else if(i_AFNumber == 14){ m_AFIcon.height = 80; m_AFIcon.width = 55; m_AFIcon.spriteName = "IT3066"; }
	   else if(i_AFNumber == 15){ m_AFIcon.height = 68; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT2015"; }
	   else if(i_AFNumber == 16){ m_AFIcon.height = 68; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT2016"; }
	   else if(i_AFNumber == 17){ m_AFIcon.height = 69; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT3038"; }
	   else if(i_AFNumber == 18){ m_AFIcon.height = 85; m_AFIcon.width = 65; m_AFIcon.spriteName = "IT0001"; }
	   else if(i_AFNumber == 19){ m_AFIcon.height = 79; m_AFIcon.width = 90; m_AFIcon.spriteName = "IT3049"; }
	   else if(i_AFNumber == 20){ m_AFIcon.height = 68; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT2014"; }
	   else if(i_AFNumber == 21){ m_AFIcon.height = 80; m_AFIcon.width = 65; m_AFIcon.spriteName = "IT0002"; }
	   else if(i_AFNumber == 22){ m_AFIcon.height = 66; m_AFIcon.width = 90; m_AFIcon.spriteName = "IT3032"; }
	   else if(i_AFNumber == 23){ m_AFIcon.height = 74; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT2011"; }
	   else if(i_AFNumber == 24){ m_AFIcon.height = 75; m_AFIcon.width = 70; m_AFIcon.spriteName = "IT3012"; }
	   else if(i_AFNumber == 25){ m_AFIcon.height = 87; m_AFIcon.width = 45; m_AFIcon.spriteName = "IT3071"; }
	   else if(i_AFNumber == 26){ m_AFIcon.height = 80; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT0003"; }
	   else if(i_AFNumber == 27){ m_AFIcon.height = 64; m_AFIcon.width = 80; m_AFIcon.spriteName = "IT3001"; }
	   else if(i_AFNumber == 28){ m_AFIcon.height = 78; m_AFIcon.width = 50; m_AFIcon.spriteName = "IT4062"; }
	   else if(i_AFNumber == 29){ m_AFIcon.height = 80; m_AFIcon.width = 45; m_AFIcon.spriteName = "IT3064"; }
	}

	/// <summary>
	/// Builds the current effect text for the artifact id. The value is column 4 plus column 6 for
	/// each level above 1, and the bonus is the total bonus levels times column 6. Each case puts
	/// the value after its localized prefix and, when the rules allow, adds the bonus in a bracket.
	/// </summary>
	string NowResult1(int i_AFNumber, int i_ItemNumber)
	{
		// Computed in float, so fractional column values survive. For example, column 4 = 2.5,
		// level 3 and column 6 = 0.5 give 3.5.
		float Result = float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 4)) + (float.Parse(ArtifactForm.instance.GetAFHave(i_ItemNumber, 2)) -1 ) * float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 6));
		// Includes the hero buff even on branches that do not show it; only the branch choice
		// below decides whether it appears.
		float uPoint = (EquipmentFrom.instance.m_AFPoints[i_ItemNumber] + EquipmentFrom.instance.m_AllAFPoints + HeroForm.instance.m_ChangeBuffAFLeveUp) * float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 6));

		// Each case is an unbraced if whose body is a single if/else chain that returns on every
		// path, so a matched id never falls through to the next case. Unlike OpenUI's "> 9000"
		// tests, this "< 9000" test treats a column-3 value of exactly 9000 as bonus-eligible.
		if(i_AFNumber == 0)
		    if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + Result + "([0077FF]+" + uPoint + "[-])%";
		    else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + Result + "(+" + uPoint+ ")%";
			else return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + Result + "%";

		// The "[skill]" placeholder in the prefix is replaced with the text keyed by "cohtap004"
		// plus the current character, so the wording changes with m_Character.
		if(i_AFNumber == 1)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "%";

		// Uses the same "cohtap004" skill key as case 1, with a different prefix.
		if(i_AFNumber == 2)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "%";

		// From this case on, except case 27, the localized prefix is used as it is with no
		// substitution, and the number follows it.
		if(i_AFNumber == 3)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap137") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap137") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap137") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap137") + Result + "%";

		if(i_AFNumber == 4)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap134") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap134") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap134") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap134") + Result + "%";

		if(i_AFNumber == 5)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap128") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap128") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap128") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap128") + Result + "%";

		if(i_AFNumber == 6)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap142") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap142") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap142") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap142") + Result + "%";

		// The branch order is the same for every case: below the threshold comes first, then the
		// buff, then equipment points, then the plain value.
		if(i_AFNumber == 7)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap117") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap117") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap117") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap117") + Result + "%";

		if(i_AFNumber == 8)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap116") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap116") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap116") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap116") + Result + "%";

		if(i_AFNumber == 9)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap130") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap130") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap130") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap130") + Result + "%";

		if(i_AFNumber == 10)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap135") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap135") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap135") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap135") + Result + "%";

		if(i_AFNumber == 11)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap123") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap123") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap123") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap123") + Result + "%";

		if(i_AFNumber == 12)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
				return TextLocalization.Language.text("cohtap125") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap125") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap125") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap125") + Result + "%";

		if(i_AFNumber == 13)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap127") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap127") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap127") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap127") + Result + "%";

		if(i_AFNumber == 14)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap140") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap140") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap140") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap140") + Result + "%";

		if(i_AFNumber == 15)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap136") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap136") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap136") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap136") + Result + "%";

		if(i_AFNumber == 16)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap120") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap120") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap120") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap120") + Result + "%";

		if(i_AFNumber == 17)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap115") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap115") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap115") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap115") + Result + "%";

		if(i_AFNumber == 18)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap126") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap126") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap126") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap126") + Result + "%";

		if(i_AFNumber == 19)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap129") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap129") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap129") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap129") + Result + "%";

		if(i_AFNumber == 20)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap118") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap118") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap118") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap118") + Result + "%";

		if(i_AFNumber == 21)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap121") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap121") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap121") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap121") + Result + "%";

		if(i_AFNumber == 22)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap145") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap145") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap145") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap145") + Result + "%";

		if(i_AFNumber == 23)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
				return TextLocalization.Language.text("cohtap132") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap132") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap132") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap132") + Result + "%";

		if(i_AFNumber == 24)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap141") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap141") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap141") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap141") + Result + "%";

		if(i_AFNumber == 25)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
				return TextLocalization.Language.text("cohtap144") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap144") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap144") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap144") + Result + "%";

		if(i_AFNumber == 26)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap143") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap143") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap143") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap143") + Result + "%";

		// Here the value and any bonus bracket are placed inside the prefix at "[RW]" instead of
		// being appended.
		if(i_AFNumber == 27)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap122").Replace("[RW]", Result + "%");
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap122").Replace("[RW]", Result + "([0077FF]+" + uPoint + "[-])%");
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap122").Replace("[RW]", Result + "(+" + uPoint + ")%");
			else return TextLocalization.Language.text("cohtap122").Replace("[RW]", Result + "%");

		if(i_AFNumber == 28)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000) 
				return TextLocalization.Language.text("cohtap139") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap139") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap139") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap139") + Result + "%";

		// This is the last id handled; an id past 29 reaches the return below.
		if(i_AFNumber == 29)
			if (int.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 3)) < 9000)
				return TextLocalization.Language.text("cohtap119") + Result + "%";
			else if (HeroForm.instance.m_ChangeBuffAFLeveUp > 0) return TextLocalization.Language.text("cohtap119") + Result + "([0077FF]+" + uPoint + "[-])%";
			else if(EquipmentFrom.instance.m_AFPoints[i_ItemNumber] > 0 || EquipmentFrom.instance.m_AllAFPoints > 0)
				return TextLocalization.Language.text("cohtap119") + Result + "(+" + uPoint + ")%";
			else return TextLocalization.Language.text("cohtap119") + Result + "%";


		// Reached only for an id outside 0 to 29; the label then receives null.
		return null;
	}

	/// <summary>
	/// Builds the per-level gain text with the same prefixes and substitutions as NowResult1, but
	/// shows only column 6 and never a bonus bracket.
	/// </summary>
	string NextResult1(int i_AFNumber, int i_ItemNumber)
	{
		// Column 6 is the same per-level step that NowResult1 multiplies by the level.
		float Result = float.Parse(ArtifactForm.instance.GetAFData(i_AFNumber, 6));
		
		// Applies the same "[skill]" replacement as NowResult1 case 0, keyed on the current
		// character.
		if(i_AFNumber == 0)
			return TextLocalization.Language.text("cohtap138").Replace("[skill]", TextLocalization.Language.text("cohtap002" + PxTapGameControl.instance.m_Character)) + Result + "%";

		// Cases 1 and 2 share the "cohtap004" skill key, just as they do in NowResult1.
		if(i_AFNumber == 1)
			return TextLocalization.Language.text("cohtap133").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "%";

		if(i_AFNumber == 2)
			return TextLocalization.Language.text("cohtap131").Replace("[skill]", TextLocalization.Language.text("cohtap004" + PxTapGameControl.instance.m_Character)) + Result + "%";

		// For the remaining plain cases, the step is appended directly after the localized prefix.
		if(i_AFNumber == 3)
			return TextLocalization.Language.text("cohtap137") + Result + "%";

		if(i_AFNumber == 4)
			return TextLocalization.Language.text("cohtap134") + Result + "%";

		if(i_AFNumber == 5)
			return TextLocalization.Language.text("cohtap128") + Result + "%";

		if(i_AFNumber == 6)
			return TextLocalization.Language.text("cohtap142") + Result + "%";

		if(i_AFNumber == 7)
			return TextLocalization.Language.text("cohtap117") + Result + "%";

		if(i_AFNumber == 8)
			return TextLocalization.Language.text("cohtap116") + Result + "%";

		if(i_AFNumber == 9)
			return TextLocalization.Language.text("cohtap130") + Result + "%";

		if(i_AFNumber == 10)
			return TextLocalization.Language.text("cohtap135") + Result + "%";

		if(i_AFNumber == 11)
			return TextLocalization.Language.text("cohtap123") + Result + "%";

		if(i_AFNumber == 12)
			return TextLocalization.Language.text("cohtap125") + Result + "%";

		if(i_AFNumber == 13)
			return TextLocalization.Language.text("cohtap127") + Result + "%";

		if(i_AFNumber == 14)
			return TextLocalization.Language.text("cohtap140") + Result + "%";

		if(i_AFNumber == 15)
			return TextLocalization.Language.text("cohtap136") + Result + "%";

		if(i_AFNumber == 16)
			return TextLocalization.Language.text("cohtap120") + Result + "%";

		if(i_AFNumber == 17)
			return TextLocalization.Language.text("cohtap115") + Result + "%";

		if(i_AFNumber == 18)
			return TextLocalization.Language.text("cohtap126") + Result + "%";

		if(i_AFNumber == 19)
			return TextLocalization.Language.text("cohtap129") + Result + "%";

		if(i_AFNumber == 20)
			return TextLocalization.Language.text("cohtap118") + Result + "%";

		if(i_AFNumber == 21)
			return TextLocalization.Language.text("cohtap121") + Result + "%";

		if(i_AFNumber == 22)
			return TextLocalization.Language.text("cohtap145") + Result + "%";

		if(i_AFNumber == 23)
			return TextLocalization.Language.text("cohtap132") + Result + "%";

		if(i_AFNumber == 24)
			return TextLocalization.Language.text("cohtap141") + Result + "%";

		if(i_AFNumber == 25)
			return TextLocalization.Language.text("cohtap144") + Result + "%";

		if(i_AFNumber == 26)
			return TextLocalization.Language.text("cohtap143") + Result + "%";

		// As in NowResult1, the step goes inside the prefix at "[RW]".
		if(i_AFNumber == 27)
			return TextLocalization.Language.text("cohtap122").Replace("[RW]", Result + "%");

		if(i_AFNumber == 28)
			return TextLocalization.Language.text("cohtap139") + Result + "%";

		if(i_AFNumber == 29)
			return TextLocalization.Language.text("cohtap119") + Result + "%";

		// Reached only for an id outside 0 to 29.
		return null;
	}

	/// <summary>
	/// This clears the bonus field belonging to the returned artifact and then recomputes every
	/// owned row's DPS.
	/// </summary>
	public void SetAbility(int i_AFNumber)
	{
		     // Exactly one field is cleared for ids 0 to 29, and nothing for any other id. Ids 14
		     // and 29 clear the two fields that scale every row's DPS below, so they are zeroed
		     // before the loop uses them.
		     if(i_AFNumber == 0) ArtifactForm.instance.m_Skill1_CD = 0;
		else if(i_AFNumber == 1) ArtifactForm.instance.m_Skill2_CD = 0;
		else if(i_AFNumber == 2) ArtifactForm.instance.m_Skill2_HT = 0;
		else if(i_AFNumber == 3) ArtifactForm.instance.m_Skill3_CD = 0;
		else if(i_AFNumber == 4) ArtifactForm.instance.m_Skill3_HT = 0;
		else if(i_AFNumber == 5) ArtifactForm.instance.m_Skill4_CD = 0;
		else if(i_AFNumber == 6) ArtifactForm.instance.m_Skill4_HT = 0;
		else if(i_AFNumber == 7) ArtifactForm.instance.m_Skill5_CD = 0;
		else if(i_AFNumber == 8) ArtifactForm.instance.m_Skill5_HT = 0;
		else if(i_AFNumber == 9) ArtifactForm.instance.m_Skill6_CD = 0;
		else if(i_AFNumber == 10) ArtifactForm.instance.m_Skill6_HT = 0;
		else if(i_AFNumber == 11) ArtifactForm.instance.m_Crit = 0;
		else if(i_AFNumber == 12) ArtifactForm.instance.m_TouchDamage = 0;
		else if(i_AFNumber == 13) ArtifactForm.instance.m_CritDamage = 0;
		else if(i_AFNumber == 14) ArtifactForm.instance.m_AFAddDPS_On = 0;
		else if(i_AFNumber == 15) ArtifactForm.instance.m_Upgrade_SD = 0;
		else if(i_AFNumber == 16) ArtifactForm.instance.m_AFAddCoin_Off = 0;
		else if(i_AFNumber == 17) ArtifactForm.instance.m_AFAddCoin_Ordinary = 0;
		else if(i_AFNumber == 18) ArtifactForm.instance.m_AFAddCoin_On = 0;
		else if(i_AFNumber == 19) ArtifactForm.instance.m_AFAddCoin_Boss = 0;
		else if(i_AFNumber == 20) ArtifactForm.instance.m_AFAddCoin_Money = 0;
		else if(i_AFNumber == 21) ArtifactForm.instance.m_MoneyShow = 0;
		else if(i_AFNumber == 22) ArtifactForm.instance.m_AF10Coin_Ordinary = 0;
		else if(i_AFNumber == 23) ArtifactForm.instance.m_PetDeathPossibility = 0;
		else if(i_AFNumber == 24) ArtifactForm.instance.m_Holy_AD = 0;
		else if(i_AFNumber == 25) ArtifactForm.instance.m_Level_SD = 0;
		else if(i_AFNumber == 26) ArtifactForm.instance.m_PetDeathTime = 0;
		else if(i_AFNumber == 27) ArtifactForm.instance.m_BossHP_SD = 0;
		else if(i_AFNumber == 28) ArtifactForm.instance.m_BossTime_AD = 0;
		else if(i_AFNumber == 29) ArtifactForm.instance.m_AFAddDPS_Off = 0;


		// The loop accumulates with "+=", so the total is reset first; without the reset the old
		// sum would carry over.
		ArtifactForm.instance.m_AFDPS = 0;

		// Walks the owned rows in their current order, so a caller must already have shifted the
		// rows and points into place.
		for(int i=0; i<ArtifactForm.instance.GetAFHaveCount(); i++)
		{
			// Each row's artifact id comes from column 0 and indexes the data table; its level
			// comes from column 2.
			int Result = 0;

			// DPS is column 5 plus column 7 for every effective level above 1, where the effective
			// level adds equipment and shared points. The hero buff is added only when column 3 is
			// 9000 or more. For example, column 5 = 10, level 4, 2 points, 1 shared point and
			// column 7 = 5 give 10 + 6 × 5 = 40.
			if (int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 3)) < 9000)
				Result = int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 5)) + 
				(int.Parse(ArtifactForm.instance.GetAFHave(i, 2)) + EquipmentFrom.instance.m_AFPoints[i] + EquipmentFrom.instance.m_AllAFPoints - 1)
					* int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 7));
			else Result = int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 5)) + 
				(int.Parse(ArtifactForm.instance.GetAFHave(i, 2)) + EquipmentFrom.instance.m_AFPoints[i] + EquipmentFrom.instance.m_AllAFPoints + HeroForm.instance.m_ChangeBuffAFLeveUp - 1)
					* int.Parse(ArtifactForm.instance.GetAFData(int.Parse(ArtifactForm.instance.GetAFHave(i, 0)), 7));

			// The two DPS bonus fields scale the row as a percentage, and the 100f divisor keeps
			// that fraction from being truncated. For example, 40 with a bonus of 25 gives 40 ×
			// 1.25 = 50, and the cast to int drops any remainder.
			ArtifactForm.instance.m_DPS[i] = (int)((float)Result * (1 + ((ArtifactForm.instance.m_AFAddDPS_Off + ArtifactForm.instance.m_AFAddDPS_On)/100f)));

			// The running total ends as the sum of every owned row's scaled DPS.
			ArtifactForm.instance.m_AFDPS += ArtifactForm.instance.m_DPS[i];
		}
	}
}
