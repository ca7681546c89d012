using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Ordinary monsters of the battlefield. Each map and monster type brings its own set of
/// m_SetCount monsters out of m_Bakemono; SetBakemono hands out one of the set at random.
/// A monster's object name is the text key of its name.
/// </summary>
public class LevelBakemono : MonoBehaviour
{
    public Bakemono[] m_Bakemono;
    public int m_SetCount = 3;

    private List<Bakemono> m_NowSet = new List<Bakemono>();
    private Bakemono m_Last;

    /// <summary>
    /// Sets up the monsters of a map: type 0-5 picks which of the map's sets appears.
    /// </summary>
    public void BakamonoInit(int i_MapNumber, int i_BakemonoType)
    {
        Logout();
        int _start = (i_MapNumber * 6 + i_BakemonoType) * m_SetCount;
        for (int i = 0; i < Mathf.Min(m_SetCount, m_Bakemono.Length); i++)
        {
            Bakemono _bakemono = m_Bakemono[(_start + i) % m_Bakemono.Length];
            _bakemono.Init();
            m_NowSet.Add(_bakemono);
        }
    }

    /// <summary>
    /// A monster of the set, not the one handed out last time while the set has others.
    /// </summary>
    public Bakemono SetBakemono()
    {
        Bakemono _bakemono = m_NowSet[Random.Range(0, m_NowSet.Count)];
        while (_bakemono == m_Last && m_NowSet.Count > 1)
            _bakemono = m_NowSet[Random.Range(0, m_NowSet.Count)];
        m_Last = _bakemono;
        return _bakemono;
    }

    /// <summary>
    /// Hides the monsters of the set and lets it go.
    /// </summary>
    public void Logout()
    {
        for (int i = 0; i < m_NowSet.Count; i++)
            m_NowSet[i].Close();
        m_NowSet.Clear();
        m_Last = null;
    }
}
