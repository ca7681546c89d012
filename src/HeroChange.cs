using UnityEngine;
using DarkTonic.MasterAudio;

/// <summary>
/// Hero list: one button per hero, with a lock over the heroes not owned yet. Heroes 1-4 are
/// listed only while their switch (CFire, CLight, CWind, CIce) is on. Choosing an owned hero
/// makes it the playing hero.
/// </summary>
public class HeroChange : MonoBehaviour
{
    public GameObject[] m_HeroBtn;
    public GameObject[] m_Lock;
    public GameObject m_CloseBtn;

    public void Init()
    {
        PxTapGameControl _control = PxTapGameControl.instance;
        bool[] _listed = { true, _control.m_ChangeCharacter1, _control.m_ChangeCharacter2, _control.m_ChangeCharacter3, _control.m_ChangeCharacter4 };
        for (int i = 0; i < m_HeroBtn.Length; i++)
        {
            UIEventListener.Get(m_HeroBtn[i]).onClick = OnHeroClick;
            m_HeroBtn[i].SetActive(_listed[i]);
        }
        UIEventListener.Get(m_CloseBtn).onClick = OnCloseClick;
        gameObject.SetActive(false);
    }

    public void SetUI()
    {
        MasterAudio.PlaySoundAndForget("Click");
        for (int i = 0; i < m_Lock.Length; i++)
            m_Lock[i].SetActive(!PXSave.instance.Heros[i]);
        gameObject.SetActive(true);
    }

    void OnHeroClick(GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        int _hero = System.Array.IndexOf(m_HeroBtn, i_go);
        if (!PXSave.instance.Heros[_hero])
            return;
        gameObject.SetActive(false);
        if (_hero != PxTapGameControl.instance.m_Character)
        {
            PxTapGameControl.instance.m_Character = _hero;
            PxTapGameControl.instance.ExChangeHero();
        }
    }

    void OnCloseClick(GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        gameObject.SetActive(false);
    }
}
