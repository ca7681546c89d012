/*
 * Controls a character's on-screen presence and hit feedback. Init records the starting position,
 * and OpenCharacter returns there each time it shows the object. Attack plays a sound and pulls
 * pooled effects. Character 0 alternates between two hit effects, with the damage-number effect
 * placed under the hit effect's first child. Any other character shows only the number effect at
 * its own position.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
	public Vector3 m_FixedPos;
	private GFX m_AtkEffect;
	private int m_EffectIndex;

	public void Init()
	{
		// Must run before OpenCharacter; otherwise m_FixedPos is whatever the inspector holds.
		m_FixedPos = gameObject.transform.position;
		m_EffectIndex = 0;
	}

	public void OpenCharacter()
	{
		gameObject.SetActive(true);
		gameObject.transform.position = m_FixedPos;
	}

	public void CloseCharacter()
	{
		gameObject.SetActive(false);
	}

	public void Attack()
	{
		DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Attack");//打人時的聲音
		if(PxTapGameControl.instance.m_Character == 0)
		{
			// With character 0, hits alternate between the two effects; m_EffectIndex toggles 0
			// and 1.
			m_AtkEffect = (m_EffectIndex == 0) 
				? ObjectPool.instance.GetObj<GFX>("Latkmahon")//出第一下的打擊特效
				: ObjectPool.instance.GetObj<GFX>("Ratkmahon");//出第二下的打擊特效
			m_AtkEffect.Setup(transform.position);

			HeroForm.m_4xx = ObjectPool.instance.GetObj<GFX>(HeroForm.m_EM4xx[0]);//設定-4 數字的物件池//ex 0 garden 1 dessert
			// The number's x comes from the hit effect's first child, and its y is the character's
			// fixed height; both ternary branches compute the same vector.
			Transform mTransform = m_AtkEffect.transform.GetChild(0);
			Vector3 _Pos = (m_EffectIndex == 0) 
				? new Vector3(mTransform.transform.position.x, m_FixedPos.y) 
				: new Vector3(mTransform.transform.position.x, m_FixedPos.y);
			HeroForm.m_4xx.Setup(_Pos);
			m_EffectIndex = Mathf.Abs(m_EffectIndex - 1);
		}
		else
		{
			// Other characters skip the hit effect and place the number directly at the
			// character's current position.
			HeroForm.m_4xx = ObjectPool.instance.GetObj<GFX>(HeroForm.m_EM4xx[0]);//設定-4 數字的物件池//ex 0 garden 1 dessert
			HeroForm.m_4xx.Setup(transform.position);
		}
	}
}//end class
