/*
 * Keeps data for two skills in parallel arrays, which the static getters read by index through the
 * instance set in Awake. It also maps an experience total to a level from 1 to 20 and to the total
 * that ends that level, with a separate table for each of two items. ExpToLv and ExpBar share the
 * same band limits, so a change to one table needs the same change in the other.
 */
using UnityEngine;

public class OtherSkillForm : MonoBehaviour {
	public static OtherSkillForm instance;

	/// <summary>
	/// Entries at the same index in these arrays describe the same skill, so their order must
	/// match.
	/// </summary>
	string[] m_SkillName = new string[] {"cohtap017", "cohtap019"};
	string[] m_SkillIcon = new string[] {"CHS043", "CHS044"};
	public int[] m_SkillState = new int[2];
	/// <summary>
	/// Usage counts are kept as strings, and utility starts at 1 for both skills.
	/// </summary>
	public string[] m_UsageTime = new string[] {"0","0"};
	public float[] m_Utility = new float[] {1f,1f};

	void Awake () {
		instance = this;
	}
	
	//讀取現在技能名稱
	public static string GetSkillName(int i_number){
		// The name and icon arrays hold two entries, so an index other than 0 or 1 throws.
		return instance.m_SkillName [i_number];
	}
	
	//讀取現在技能圖
	public static string GetSkillIcon(int i_number){
		return instance.m_SkillIcon [i_number];
	}
	
	//讀取狀態
	public static int GetSkillState(int i_number){
		return instance.m_SkillState [i_number];
	}
	
	//讀取威力
	public static float GetSkillUtility(int i_number){
		return instance.m_Utility [i_number];
	}
	
	//讀取使用次數
	public static string GetSkillUsage(int i_number){
		return instance.m_UsageTime [i_number];
	}

	/// <summary>
	/// 計算出正確等級
	/// </summary>
	public static int ExpToLv(int i_item ,int i_exp){
		// Each band runs from its lower limit up to, but not including, the next, and its level is
		// its place in the table. For example, item 0 with 10 exp falls in 7 to 12 and gives level
		// 3. Negative exp, or an item other than 0 or 1, leaves 0.
		int _objLv = 0;
		switch(i_item){
		case 0:
			if(i_exp>=0 && i_exp <3){
				_objLv = 1;
			}else if(i_exp>=3 && i_exp <7){
				_objLv = 2;
			}else if(i_exp>=7 && i_exp <13){
				_objLv = 3;
			}else if(i_exp>=13 && i_exp <23){
				_objLv = 4;
			}else if(i_exp>=23 && i_exp <38){
				_objLv = 5;
			}else if(i_exp>=38 && i_exp <60){
				_objLv = 6;
			}else if(i_exp>=60 && i_exp <94){
				_objLv = 7;
			}else if(i_exp>=94 && i_exp <145){
				_objLv = 8;
			}else if(i_exp>=145 && i_exp <221){
				_objLv = 9;
			}else if(i_exp>=221 && i_exp <336){
				_objLv = 10;
			}else if(i_exp>=336 && i_exp <508){
				_objLv = 11;
			}else if(i_exp>=508 && i_exp <767){
				_objLv = 12;
			}else if(i_exp>=767 && i_exp <1156){
				_objLv = 13;
			}else if(i_exp>=1156 && i_exp <1739){
				_objLv = 14;
			}else if(i_exp>=1739 && i_exp <2614){
				_objLv = 15;
			}else if(i_exp>=2614 && i_exp <3927){
				_objLv = 16;
			}else if(i_exp>=3927 && i_exp <5897){
				_objLv = 17;
			}else if(i_exp>=5897 && i_exp <8852){
				_objLv = 18;
			}else if(i_exp>=8852 && i_exp <13285){
				_objLv = 19;
			}else if(i_exp>=13285){
				_objLv = 20;
			}
			break;
		case 1:
			// Item 1 bands grow faster: 10 exp is only level 2 here, in the band 5 to 12.
			if(i_exp>=0 && i_exp <5){
				_objLv = 1;
			}else if(i_exp>=5 && i_exp <13){
				_objLv = 2;
			}else if(i_exp>=13 && i_exp <25){
				_objLv = 3;
			}else if(i_exp>=25 && i_exp <45){
				_objLv = 4;
			}else if(i_exp>=45 && i_exp <77){
				_objLv = 5;
			}else if(i_exp>=77 && i_exp <129){
				_objLv = 6;
			}else if(i_exp>=129 && i_exp <212){
				_objLv = 7;
			}else if(i_exp>=212 && i_exp <346){
				_objLv = 8;
			}else if(i_exp>=346 && i_exp <560){
				_objLv = 9;
			}else if(i_exp>=560 && i_exp <903){
				_objLv = 10;
			}else if(i_exp>=903 && i_exp <1452){
				_objLv = 11;
			}else if(i_exp>=1452 && i_exp <2331){
				_objLv = 12;
			}else if(i_exp>=2331 && i_exp <3738){
				_objLv = 13;
			}else if(i_exp>=3738 && i_exp <5989){
				_objLv = 14;
			}else if(i_exp>=5989 && i_exp <9591){
				_objLv = 15;
			}else if(i_exp>=9591 && i_exp <15355){
				_objLv = 16;
			}else if(i_exp>=15355 && i_exp <24578){
				_objLv = 17;
			}else if(i_exp>=24578 && i_exp <39335){
				_objLv = 18;
			}else if(i_exp>=39335 && i_exp <62946){
				_objLv = 19;
			}else if(i_exp>=62946){
				_objLv = 20;
			}
			break;
		}
		return _objLv;
	}
	
	/// <summary>
	/// 計算ExpBar
	/// </summary>
	public static float ExpBar(int i_item ,int i_exp){
		// 500 is returned only for negative exp or an item other than 0 or 1.
		float _Bar = 500f;
		switch(i_item){
		case 0:
			// Each band returns the exclusive upper limit ExpToLv uses for that band, which is the
			// total where the next level starts. For example, item 0 with 10 exp returns 13.
			if(i_exp>=0 && i_exp <3){
				_Bar = 3f;
			}else if(i_exp>=3 && i_exp <7){
				_Bar = 7f;
			}else if(i_exp>=7 && i_exp <13){
				_Bar = 13;
			}else if(i_exp>=13 && i_exp <23){
				_Bar = 23;
			}else if(i_exp>=23 && i_exp <38){
				_Bar = 38;
			}else if(i_exp>=38 && i_exp <60){
				_Bar = 60;
			}else if(i_exp>=60 && i_exp <94){
				_Bar = 94;
			}else if(i_exp>=94 && i_exp <145){
				_Bar = 145;
			}else if(i_exp>=145 && i_exp <221){
				_Bar = 221;
			}else if(i_exp>=221 && i_exp <336){
				_Bar = 336;
			}else if(i_exp>=336 && i_exp <508){
				_Bar = 508;
			}else if(i_exp>=508 && i_exp <767){
				_Bar = 767;
			}else if(i_exp>=767 && i_exp <1156){
				_Bar = 1156;
			}else if(i_exp>=1156 && i_exp <1739){
				_Bar = 1739;
			}else if(i_exp>=1739 && i_exp <2614){
				_Bar = 2614;
			}else if(i_exp>=2614 && i_exp <3927){
				_Bar = 3927;
			}else if(i_exp>=3927 && i_exp <5897){
				_Bar = 5897;
			}else if(i_exp>=5897 && i_exp <8852){
				_Bar = 8852;
			}else if(i_exp>=8852 && i_exp <13285){
				_Bar = 13285;
			}else if(i_exp>=13285){
				// At level 20 the exp itself is returned, so exp divided by the result is 1.
				_Bar = i_exp;
			}
			break;
		case 1:
			if(i_exp>=0 && i_exp <5){
				_Bar = 5;
			}else if(i_exp>=5 && i_exp <13){
				_Bar = 13;
			}else if(i_exp>=13 && i_exp <25){
				_Bar = 25;
			}else if(i_exp>=25 && i_exp <45){
				_Bar = 45;
			}else if(i_exp>=45 && i_exp <77){
				_Bar = 77;
			}else if(i_exp>=77 && i_exp <129){
				_Bar = 129;
			}else if(i_exp>=129 && i_exp <212){
				_Bar = 212;
			}else if(i_exp>=212 && i_exp <346){
				_Bar = 346;
			}else if(i_exp>=346 && i_exp <560){
				_Bar = 560;
			}else if(i_exp>=560 && i_exp <903){
				_Bar = 903;
			}else if(i_exp>=903 && i_exp <1452){
				_Bar = 1452;
			}else if(i_exp>=1452 && i_exp <2331){
				_Bar = 2331;
			}else if(i_exp>=2331 && i_exp <3738){
				_Bar = 3738;
			}else if(i_exp>=3738 && i_exp <5989){
				_Bar = 5989;
			}else if(i_exp>=5989 && i_exp <9591){
				_Bar = 9591;
			}else if(i_exp>=9591 && i_exp <15355){
				_Bar = 15355;
			}else if(i_exp>=15355 && i_exp <24578){
				_Bar = 24578;
			}else if(i_exp>=24578 && i_exp <39335){
				_Bar = 39335;
			}else if(i_exp>=39335 && i_exp <62946){
				_Bar = 62946;
			}else if(i_exp>=62946){
				_Bar = i_exp;
			}
			break;
		}
		return _Bar;
	}
}
