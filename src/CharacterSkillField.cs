/*
 * Holds hero, skill and reincarnation items; OpenUI and CloseUI toggle the whole object's
 * visibility.
 */
using UnityEngine;

public class CharacterSkillField : MonoBehaviour
{
	public HeroItem m_HeroItem;
	public HeroSkillItem[] m_HeroSkillItem;
	public HeroReincarnItem m_HeroReItem;

	public void OpenUI()
	{
		gameObject.SetActive(true);
	}

	public void CloseUI()
	{
		gameObject.SetActive(false);
	}
}//end class
