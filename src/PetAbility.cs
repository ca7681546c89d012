using UnityEngine;
using System.Collections;

/// <summary>
/// A pet on the battlefield. While it is alive it fires its laser at the current monster every
/// m_AttackTime seconds for its DPS over that time. Its number is its place in
/// PxTapGameControl.m_Pet.
/// </summary>
public class PetAbility : MonoBehaviour
{
    public float m_AttackTime = 1f;

    private int m_Number;
    private Vector3 m_FixedPos;

    // Laser colours in turn by pet number; an evolved pet fires the double laser.
    private static string[] m_Laser = { "PetLaser_R", "PetLaser_B", "PetLaser_G", "PetLaser_Y" };

    public void Init()
    {
        m_Number = System.Array.IndexOf(PxTapGameControl.instance.m_Pet, this);
        m_FixedPos = transform.localPosition;
    }

    /// <summary>
    /// Mode 1 enters at login, 2 is a new summon, 4 a revival.
    /// </summary>
    public void OpenPet(int i_Mode)
    {
        transform.localPosition = m_FixedPos;
        gameObject.SetActive(true);
        GFX _effect = null;
        if (i_Mode == 2)
            _effect = ObjectPool.instance.GetObj<GFX>("Summon");
        else if (i_Mode == 4)
        {
            // A revival (PetDeath pays for it without setting the state) brings the pet to life
            // with the state its level gives, as RebornPet does.
            PetForm.instance.m_State[m_Number] = PxTapGameControl.instance.m_Clontrol.m_SummonPetField.m_Item[m_Number].GetLearningSkills(PetForm.instance.GetLv(m_Number));
            _effect = ObjectPool.instance.GetObj<GFX>("Rebirth");
        }
        if (_effect != null)
            _effect.Setup(transform.position);
        // One attack loop a pet, also when it is opened again while on the field.
        StopAllCoroutines();
        StartCoroutine(Attack());
    }

    public void ClosePet()
    {
        gameObject.SetActive(false);
    }

    public void DeathPet()
    {
        ClosePet();
    }

    public void PetLevelUP()
    {
        GFX _effect = ObjectPool.instance.GetObj<GFX>("LevelUP");
        if (_effect != null)
            _effect.Setup(transform.position);
    }

    IEnumerator Attack()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_AttackTime);
            PxTapGameControl _control = PxTapGameControl.instance;
            int _state = PetForm.instance.GetPetState(m_Number);
            // Pets fire only while the monster can be hit, as taps do.
            if ((_state != 1 && _state != 2) || !_control.m_TouchPanel.activeSelf || _control.m_NowBakemono == null)
                continue;

            GFX _laser = ObjectPool.instance.GetObj<GFX>(PetForm.instance.GetEvolution(m_Number) == 0 ? m_Laser[m_Number % m_Laser.Length] : "PetLaser_RB");
            if (_laser != null)
                _laser.Setup(transform.position);
            GFX _hit = ObjectPool.instance.GetObj<GFX>("PetLaser_HIT");
            if (_hit != null)
                _hit.Setup(_control.m_NowBakemono.transform.position);

            _control.m_NowBakemono.Damage(1, PetForm.instance.GetDps(m_Number) * m_AttackTime, 1f, false, false);
            _control.m_BossHP = _control.m_NowBakemono.m_HP;
            _control.BakemonoisDeath(_control.m_BossHP);
        }
    }
}
