/*
 * Drives one enemy. SetData sets its kind (2 boss, 1 money, otherwise normal), HP and reward; Init
 * sizes it, places it at m_FixedPos and hides it; Open shows it with a pooled TonTon effect.
 * Damage lowers HP, flashes the materials white on a critical hit, pushes the enemy up on touch
 * hits and shows a touch effect and floating number. Update then eases it back down to m_FixedPos
 * and keeps the TonTon effect on its anchor while the cash skill lasts. Death hides it and spawns
 * a pooled death effect at the position stored by Init.
 */
using UnityEngine;
using System;
using System.Collections;
using ZallaDexLogin;

public class Bakemono : Actor
{
    public bool m_isMoneybakemono;
    public Vector3 m_NormalSize;
    public bool m_isBoss;
    public Vector3 m_BossSize;
    public float m_BossAttackProbability;

    public double m_HP;
    public double m_Money;
    public int m_MaxRepelValue;

    public Vector3 m_FixedPos;

    public Renderer[] m_Renderer;

    public GameObject m_TonTonObj;

    private bool m_isDamage;
    /// <summary>
    /// Written to the materials' _FlashAmount property: 1 right after a critical hit, faded toward
    /// 0 by Flash, and reset to 0 by Open and Close. The materials are shared, so every object
    /// using them flashes too.
    /// </summary>
    private float m_whiteCount;
    private bool m_Flash;
    private Coroutine m_FlashRoutine;

    /// <summary>
    /// While true, touch hits push the enemy up. It is cleared once the push value reaches
    /// m_MaxRepelValue and set again when the enemy is back at m_FixedPos.
    /// </summary>
    private bool m_isRepel = true;
    /// <summary>
    /// Upward offset added by the next touch hit; each hit raises it by 2 and Update lowers it by
    /// 0.2 per frame.
    /// </summary>
    private float m_RepelValue = 1;
    private Vector3 m_Effect;

    private GFXS _TonEffect;

    void Update()
    {
        if (_TonEffect != null)
        {
            if (GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime)
            {
                if (_TonEffect != null && _TonEffect.gameObject.activeSelf)
                    _TonEffect.transform.position = GetTonTonPostion();
                else if (_TonEffect != null && !_TonEffect.gameObject.activeSelf)
                    _TonEffect.SetOpen(GetTonTonPostion());
            }
            else
                if (_TonEffect != null && _TonEffect.gameObject.activeSelf)
                _TonEffect.SetClose();
        }

        // The easing below runs only after a hit and stops after Death.
        if (!m_isDamage) { return; }

        // Positions are truncated to int, so being less than a unit above m_FixedPos counts as
        // arrived. Each frame closes 1% of the gap, e.g. 100 units above moves down 1.
        if ((int)transform.localPosition.y > (int)m_FixedPos.y && m_isRepel)
        {
            float _Pos = Mathf.Lerp(transform.localPosition.y, m_FixedPos.y, 0.01f);
            transform.localPosition = new Vector3(transform.localPosition.x, _Pos, 0);
            // Reaching the cap turns pushes off. The enemy then falls at the faster 5% rate below,
            // and pushes resume only once it is back at m_FixedPos.
            if (m_RepelValue >= m_MaxRepelValue)
            {
                m_RepelValue = 1;
                m_isRepel = false;
            }

            if (m_RepelValue > 0)
                m_RepelValue -= 0.2f;
            else
                m_RepelValue = 0;
        }

        if ((int)transform.localPosition.y > (int)m_FixedPos.y && !m_isRepel)
        {
            float _Pos = Mathf.Lerp(transform.localPosition.y, m_FixedPos.y, 0.05f);
            transform.localPosition = new Vector3(transform.localPosition.x, _Pos, 0);
        }

        if ((int)transform.localPosition.y <= (int)m_FixedPos.y && !m_isRepel)
        {
            m_isRepel = true;
        }
    }

    public void Init()
    {
        if (m_isBoss) transform.localScale = m_BossSize;
        else transform.localScale = m_NormalSize;
        transform.localPosition = m_FixedPos;
        m_Effect = transform.position;
        m_RepelValue = 1;
        // Init ends hidden; Open must be called to show the enemy.
        Close();
    }

    public void Close()
    {
        if (_TonEffect != null)
            _TonEffect.SetClose();
        gameObject.SetActive(false);
        m_whiteCount = 0;

        for (int r = 0; r < m_Renderer.Length; r++)
        {

            for (int i = 0; i < m_Renderer[r].sharedMaterials.Length; i++)
            {
                m_Renderer[r].sharedMaterials[i].SetFloat("_FlashAmount", m_whiteCount);
            }
        }
    }
    public void Open()
    {
        _TonEffect = ObjectPool.instance.GetObj<GFXS>("TonTon");

        // The effect is shown at the anchor only while server time is before the cash skill's end
        // time.
        if (GameServer.ServerTime < PxTapGameControl.instance.m_CashSkillBakemonoTonTonOverTime)
            _TonEffect.SetOpen(GetTonTonPostion());
        else
            _TonEffect.SetClose();

        gameObject.SetActive(true);
        m_RepelValue = 1;
        m_whiteCount = 0;

        for (int r = 0; r < m_Renderer.Length; r++)
        {
            for (int i = 0; i < m_Renderer[r].sharedMaterials.Length; i++)
            {
                m_Renderer[r].sharedMaterials[i].SetFloat("_FlashAmount", m_whiteCount);
            }
        }
    }

    public void SetData(int i_Type, double i_hp, double i_money)
    {
        // Type 2 is a boss at boss size; any other type uses normal size, and type 1 also marks it
        // as a money enemy.
        if (i_Type == 2)
        {
            transform.localScale = m_BossSize;
            m_isBoss = true;
            m_isMoneybakemono = false;
        }
        else
        {
            transform.localScale = m_NormalSize;
            if (i_Type == 1)
                m_isMoneybakemono = true;
            m_isBoss = false;
        }
        m_HP = i_hp;
        m_Money = i_money;
    }

    public void Death()
    {
        m_isDamage = false;
        gameObject.SetActive(false);
        if (_TonEffect != null)
            _TonEffect.SetClose();

        GFX effect = ObjectPool.instance.GetObj<GFX>("BakemonoDeath");
        if (effect != null)
        {
            effect.Setup(m_Effect);
        }
    }

    public void Damage(int i_SourceofDamage, double i_Damage, float i_CriticalStrikeMultiple, bool i_isCriticalStrike, bool i_isTonTon)
    {
        // Below 0.51 the previous flash has mostly faded (see Flash), so a new critical hit
        // restarts it; above that, the running fade continues.
        if (i_isCriticalStrike && m_whiteCount < 0.51f)
        {
            m_whiteCount = 1;
            // A Flash coroutine already running is stopped, so one fade runs at a time.
            m_Flash = false;
            if (m_FlashRoutine != null) StopCoroutine(m_FlashRoutine);
            for (int r = 0; r < m_Renderer.Length; r++)
            {
                for (int i = 0; i < m_Renderer[r].sharedMaterials.Length; i++)
                {
                    m_Renderer[r].sharedMaterials[i].SetFloat("_FlashAmount", m_whiteCount);
                }
            }

            m_FlashRoutine = StartCoroutine(Flash());
        }

        if (m_isBoss)
        {
            // Boss HP takes the extra factor 1 plus the pet boss-damage value divided by 100; the
            // floating number below leaves this factor out.
            m_HP -= i_Damage * i_CriticalStrikeMultiple * (1 + PetForm.instance.GetPetSkillBossDamage() / 100);
        }
        else
        {
            m_HP -= i_Damage * i_CriticalStrikeMultiple;
        }

        // Only touch hits (source 0) push the enemy, and only while pushes are enabled.
        if (m_isRepel && i_SourceofDamage == 0)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + m_RepelValue);
            m_RepelValue += 2f;
        }

        m_isDamage = true;

        if (i_SourceofDamage == 0)
        {
            GFX touchEffect = null;
            if (i_isTonTon)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("TouchTonTon");
                touchEffect = ObjectPool.instance.GetObj<GFX>("Touch_Ton");
                if (touchEffect != null)
                {
                    touchEffect.Setup(GetTonTonPostion());
                }
            }
            else
            {
                touchEffect = ObjectPool.instance.GetObj<GFX>("Touch_Tap");
                if (touchEffect != null)
                {
                    // insideUnitSphere components lie in -1 to 1, so the effect lands at a random
                    // point within half the scaled hitbox around the centre.
                    touchEffect.Setup(new Vector3(transform.position.x + (UnityEngine.Random.insideUnitSphere.x * transform.localScale.x * hitbox.Size.x * .5f), transform.position.y + (UnityEngine.Random.insideUnitSphere.y * transform.localScale.y * hitbox.Size.y * .5f)));
                }
            }

            if (i_isTonTon && i_isCriticalStrike)
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * i_CriticalStrikeMultiple), 40, 4, new Vector3(0, 550, 0), .9f, 1f);
            else if (i_isTonTon && !i_isCriticalStrike)
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * i_CriticalStrikeMultiple), 25, 4, new Vector3(0, 550, 0), 1.1f, 1.5f);
            else if (!i_isTonTon && i_isCriticalStrike)
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * i_CriticalStrikeMultiple), 30, 0, new Vector3(0, 550, 0), 1f, 1f);
            else
                FloatTextPanel.FloatShow(ACValue.instance.SetString(i_Damage * i_CriticalStrikeMultiple), 20, 0, new Vector3(0, 550, 0), 1.2f, 2f);
        }
    }

    /// <summary>
    /// Each step lerps toward 0 by a growing fraction: from 1 it gives 1, 0.9, 0.72, then 0.504. A
    /// new critical flash is therefore allowed after about 0.3 seconds.
    /// </summary>
    IEnumerator Flash()
    {
        for (float i = 0; i < 1f; i += 0.1f)
        {
            m_Flash = true;
            m_whiteCount = Mathf.Lerp(m_whiteCount, 0f, i);

            for (int r = 0; r < m_Renderer.Length; r++)
            {
                for (int j = 0; j < m_Renderer[r].sharedMaterials.Length; j++)
                {
                    m_Renderer[r].sharedMaterials[j].SetFloat("_FlashAmount", m_whiteCount);
                }
            }

            if (!m_Flash) { yield break; }
            yield return new WaitForSeconds(.1f);
        }
    }

    Vector3 GetTonTonPostion()
    {
        return m_TonTonObj.transform.position;
    }
}
