using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

/// <summary>
/// The flying reward: crosses the battlefield in m_FlyTime seconds with its glow, and when tapped
/// opens the reward panel with a skill (30 in 100), coin (60 in 100) or gem (10 in 100) reward.
/// The coin reward is 10 monsters' coin of the level times the multiplier.
/// </summary>
public class FlyReward : MonoBehaviour
{
    public HeroSkill[] m_HeroSkill;
    public float m_FlyTime = 8f;
    public Vector3 m_StartPos = new Vector3(-420f, 250f, 0f);
    public Vector3 m_EndPos = new Vector3(420f, 250f, 0f);

    private int m_Multiplier;
    private string m_Type;
    private GFXS m_Effect;
    private Vector3 m_Offset;

    public void Init()
    {
        // The skill reward buffs through the HUD's skill buttons.
        m_HeroSkill = PxTapGameControl.instance.m_Clontrol.m_HeroSkill;
        UIEventListener.Get(gameObject).onClick = OnRewardClick;
        gameObject.SetActive(false);
    }

    public void Show(int i_Multiplier)
    {
        m_Multiplier = i_Multiplier;
        int _roll = Random.Range(0, 100);
        m_Type = (_roll < 30) ? "skill" : (_roll < 90) ? "coin" : "gem";
        m_Effect = ObjectPool.instance.GetObj<GFXS>((m_Type == "skill") ? "AcquireSkillBuff" : (m_Type == "coin") ? "AcquireCoinBuff" : "AcquireGemBuff");
        // Each flight keeps its own height, so two flyers do not overlap.
        m_Offset = new Vector3(0, Random.Range(-100f, 100f), 0);
        transform.localPosition = m_StartPos + m_Offset;
        gameObject.SetActive(true);
        StartCoroutine(Fly());
    }

    IEnumerator Fly()
    {
        float _time = 0;
        while (_time < m_FlyTime)
        {
            // Crosses from start to end, bobbing 40 units up and down.
            transform.localPosition = Vector3.Lerp(m_StartPos, m_EndPos, _time / m_FlyTime) + m_Offset + new Vector3(0, Mathf.Sin(_time * 3f) * 40f, 0);
            if (m_Effect != null)
            {
                if (m_Effect.gameObject.activeSelf)
                    m_Effect.transform.position = transform.position;
                else
                    m_Effect.SetOpen(transform.position);
            }
            _time += Time.deltaTime;
            yield return null;
        }
        Close();
    }

    void Close()
    {
        if (m_Effect != null)
            m_Effect.SetClose();
        m_Effect = null;
        gameObject.SetActive(false);
    }

    void OnRewardClick(GameObject i_go)
    {
        MasterAudio.PlaySoundAndForget("Click");
        GFX _boom = ObjectPool.instance.GetObj<GFX>("RewardBoom");
        if (_boom != null)
            _boom.Setup(transform.position);

        double _coin = 0;
        if (m_Type == "coin")
        {
            // A monster's coin of the level, as NextBakemono pays it before bonuses.
            int _level = (int)PXSave.instance.NowLevel + 1;
            double _hp = 18.5 * System.Math.Pow(1.57, System.Math.Min(_level, 156)) * System.Math.Pow(1.17, System.Math.Max(0, _level - 156));
            _coin = System.Math.Ceiling(_hp * (0.02 + 0.00045 * System.Math.Min(_level, 150))) * 10 * m_Multiplier;
        }
        Close();
        PxTapGameControl.instance.m_RewardPanelUI.OpenUI(m_Type, _coin);
    }
}
