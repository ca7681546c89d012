/*
 * Lets the player choose how many levels one upgrade buys: 1, 10, 100, or 999 for the max button.
 * Start routes every button's click to one handler. The handler matches the clicked object's name,
 * highlights only that button, and writes the count to the hero form when m_Page is 0 or to the
 * pet form otherwise. Each click then forces an immediate UI refresh.
 */
using UnityEngine;
using System.Collections.Generic;
public class BuyLevelxN : MonoBehaviour
{
	public int m_Page;
	/// <summary>
	/// The handler addresses elements 0 to 3 by index, so the array needs at least four entries in
	/// the commented order.
	/// </summary>
	public BuyLevelBtn[] m_Btn;//0=x1,1=x10,2=x100,3=max

	static Dictionary<string,int> nr = new Dictionary<string, int>();
	static Dictionary<string,int> ns = new Dictionary<string, int>();

	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < m_Btn.Length; i++)
		{
			// All buttons share one handler, which tells them apart by GameObject name rather than
			// by array position.
			UIEventListener.Get(m_Btn[i].gameObject).onClick = OnSelecelClick;
		}	
	}

	private void OnSelecelClick(GameObject i_go)
	{
		// Every page other than 0 targets the pet form; both branches use the same button names
		// and values.
		if(m_Page == 0)
		{
			// A button renamed in the scene matches no case, so the selection and highlight stay
			// unchanged, though the refresh below still runs.
			switch(i_go.name)
			{
				case "levelx1Btn":
				m_Btn[0].SetButtonColor(true);
				m_Btn[1].SetButtonColor(false);
				m_Btn[2].SetButtonColor(false);
				m_Btn[3].SetButtonColor(false);
				HeroForm.instance.m_LvUpxN = 1;
				break;

				case "levelx10Btn":
				m_Btn[0].SetButtonColor(false);
				m_Btn[1].SetButtonColor(true);
				m_Btn[2].SetButtonColor(false);
				m_Btn[3].SetButtonColor(false);
				HeroForm.instance.m_LvUpxN = 10;
				break;

				case "levelx100Btn":
				m_Btn[0].SetButtonColor(false);
				m_Btn[1].SetButtonColor(false);
				m_Btn[2].SetButtonColor(true);
				m_Btn[3].SetButtonColor(false);
				HeroForm.instance.m_LvUpxN = 100;
				break;

				case "levelxMaxBtn":
				m_Btn[0].SetButtonColor(false);
				m_Btn[1].SetButtonColor(false);
				m_Btn[2].SetButtonColor(false);
				m_Btn[3].SetButtonColor(true);
				// The max button stores the fixed value 999 rather than a computed level count.
				HeroForm.instance.m_LvUpxN = 999;
				break;
			}
		}
		else
		{
			switch(i_go.name)
			{
				case "levelx1Btn":
				m_Btn[0].SetButtonColor(true);
				m_Btn[1].SetButtonColor(false);
				m_Btn[2].SetButtonColor(false);
				m_Btn[3].SetButtonColor(false);
				PetForm.instance.m_LvUpxN = 1;
				break;

				case "levelx10Btn":
				m_Btn[0].SetButtonColor(false);
				m_Btn[1].SetButtonColor(true);
				m_Btn[2].SetButtonColor(false);
				m_Btn[3].SetButtonColor(false);
				PetForm.instance.m_LvUpxN = 10;
				break;

				case "levelx100Btn":
				m_Btn[0].SetButtonColor(false);
				m_Btn[1].SetButtonColor(false);
				m_Btn[2].SetButtonColor(true);
				m_Btn[3].SetButtonColor(false);
				PetForm.instance.m_LvUpxN = 100;
				break;

				case "levelxMaxBtn":
				m_Btn[0].SetButtonColor(false);
				m_Btn[1].SetButtonColor(false);
				m_Btn[2].SetButtonColor(false);
				m_Btn[3].SetButtonColor(true);
				PetForm.instance.m_LvUpxN = 999;
				break;
			}
		}

		// This runs after every click, including an unmatched name, so costs shown elsewhere pick
		// up the new multiplier at once.
		PxTapGameControl.instance.UIUpdateNOW();
	}
}//end class
