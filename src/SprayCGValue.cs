/*
 * Launches pooled BezierLine objects that carry coins, gems or artifact currency out from a start
 * object, through a singleton reached as insinstance. Each call walks one of three pools
 * round-robin using a single shared index and hands each object its share. Coins and artifact
 * currency are split evenly, with the floored remainder on the last object. Every gem object gets
 * the full passed value. The gem and artifact calls also show their label's UIMove.
 */
using UnityEngine;

public class SprayCGValue : MonoBehaviour {

    public static SprayCGValue insinstance;

    public BezierLine[] m_CoinObjCount;

    public BezierLine[] m_GemObjCount;

    public BezierLine[] m_AFObjCount;

    int m_PoolIndex = 0;

    void Awake()
    {
        insinstance = this;
        // The shared index starts at a random coin-pool slot; Random.Range with int bounds
        // excludes the upper bound.
        m_PoolIndex = Random.Range(0, m_CoinObjCount.Length - 0);
    }

    public void SetCoin(int i_quantity,double i_money, GameObject i_startpos)
    {
        m_PoolIndex++;
        // m_PoolIndex is shared by all three pools, so it is wrapped against this pool's length
        // before use.
        if (m_PoolIndex > m_CoinObjCount.Length-1)
        {
            m_PoolIndex = 0;
        }
        double moneyBack = i_money;
        // Example: 105 over 10 gives onceMoney 10; on the last pass moneyBack is 5, so that object
        // gets Floor(5 + 10) = 15, and nine objects get 10, for a total of 105.
        double onceMoney = System.Math.Floor(i_money/i_quantity);

        for (int x = 0; x < i_quantity; x++)
        {
            moneyBack -= onceMoney;
            if (x == i_quantity - 1)
            {
                m_CoinObjCount[m_PoolIndex].SetCurrency(System.Math.Floor(moneyBack + onceMoney), i_startpos.transform);
            }
            else
            {
                m_CoinObjCount[m_PoolIndex].SetCurrency(onceMoney, i_startpos.transform);
            }
            // A quantity larger than the pool reuses objects from the start of the pool.
            m_PoolIndex++;
            
            if (m_PoolIndex > m_CoinObjCount.Length-1)
            {
                m_PoolIndex = 0;
            }
        }
    }

    public void SetGem(int i_quantity, double i_gem, GameObject i_startpos)
    {
        m_PoolIndex++;
        PxTapGameControl.instance.m_Clontrol.m_GemLabel.GetComponent<UIMove>().Show();
        if (m_PoolIndex > m_GemObjCount.Length - 1)
        {
            m_PoolIndex = 0;
        }

        double gemBack = i_gem;

        for (int x = 0; x < i_quantity; x++)
        {
            // gemBack is never reduced, so each object carries the whole i_gem; RewardPanel passes
            // 1 and uses the gem count as the quantity.
            m_GemObjCount[m_PoolIndex].SetCurrency(gemBack, i_startpos.transform);
            m_PoolIndex++;
            if (m_PoolIndex > m_GemObjCount.Length - 1)
            {
                m_PoolIndex = 0;
            }
        }
    }

    public void SetAF(int i_quantity, double i_af, GameObject i_startpos)
    {
        m_PoolIndex++;
        PxTapGameControl.instance.m_Clontrol.m_AFLabel.GetComponent<UIMove>().Show();
        if (m_PoolIndex > m_AFObjCount.Length - 1)
        {
            m_PoolIndex = 0;
        }
        double afBack = i_af;
        // Splits the amount the same way as SetCoin, with the remainder on the last object.
        double onceAF = System.Math.Floor(i_af / i_quantity);

        for (int x = 0; x < i_quantity; x++)
        {
            afBack -= onceAF;
            if (x == i_quantity - 1)
            {
                m_AFObjCount[m_PoolIndex].SetCurrency(System.Math.Floor(afBack + onceAF), i_startpos.transform);
            }
            else
            {
                m_AFObjCount[m_PoolIndex].SetCurrency(onceAF, i_startpos.transform);
            }
            m_PoolIndex++;

            if (m_PoolIndex > m_AFObjCount.Length - 1)
            {
                m_PoolIndex = 0;
            }
        }
    }
}
