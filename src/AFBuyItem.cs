using System;
using UnityEngine;

/// <summary>
/// Buys the next artifact with TransCrystal. The n-th artifact costs floor(n * 1.35^n), the
/// amount AFInfo refunds for the last one. The collider stays off until ArtifactShow has
/// revealed the new artifact.
/// </summary>
public class AFBuyItem : MonoBehaviour
{
    public UILabel m_SpendTxt;
    public ArtifactShow m_AFShow;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnBuyClick;
        SetSpendLabel();
    }

    static double GetSpend()
    {
        int n = ArtifactForm.instance.GetAFHaveCount() + 1;
        return Math.Floor(n * Math.Pow(1.35, n));
    }

    public void SetSpendLabel()
    {
        m_SpendTxt.text = (ArtifactForm.instance.GetAFHaveCount() < 30) ? ACValue.instance.SetString(GetSpend()) : "MaxLevel";
    }

    void OnBuyClick(GameObject i_go)
    {
        ArtifactForm af = ArtifactForm.instance;
        int count = af.GetAFHaveCount();
        double spend = GetSpend();
        if (count >= 30)
        {
            return;
        }
        if (!PXSave.canAfford(InGameCurrency.TransCrystal, spend))
        {
            TextEffect.Notice(TextLocalization.Language.text("cannotAffordTC"));
            return;
        }
        PXSave.pay(InGameCurrency.TransCrystal, spend);
        ZallaDexLogin.GameServer.statsQuery(new ZallaDexLogin.StatsQuery(ZallaDexLogin.StatsAction.spend, "TransCrystal", spend),
            new ZallaDexLogin.ZallaDexProfileCallback(PxTapGameControl.instance.NowUpdateUI));

        int number = af.GetNextNumber();
        af.m_AFHave[count, 0] = number.ToString();
        af.m_AFHave[count, 1] = af.GetAFData(number, 1);
        af.m_AFHave[count, 2] = "1";
        af.m_AFHaveCount++;
        PxTapGameControl.instance.m_Clontrol.m_ArtifactField.m_AFItem[count].SetInfor(number);
        // The next artifact is drawn at random among those not owned.
        if (af.GetAFHaveCount() < 30)
        {
            ArtifactForm.CheckAF(UnityEngine.Random.Range(0, 30));
        }

        GetComponent<BoxCollider>().enabled = false;
        m_AFShow.Show(number);
        PxTapGameControl.instance.UIUpdateNOW();
    }
}
