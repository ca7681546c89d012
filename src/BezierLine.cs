/*
 * Flies a collected currency along a cubic Bezier curve from a start transform to m_EndPoint, then
 * credits it. SetCurrency stores the amount and start, picks a flight time and activates the
 * object, which runs OnEnable to build the curve from that start. An object that is already active
 * keeps its old curve. When the time is up, Update credits coin, gem or TransCrystal by
 * m_Category, shows the amount as floating text and refreshes the UI.
 */
using UnityEngine;
using SimpleMath;

public class BezierLine : MonoBehaviour
{

    public float MaxTime;
    public float NowTime;
    public float m_p1t1;
    public float m_p1t2;
    public float m_p2t1;
    public float m_p2t2;
    public Transform m_StartPoint, m_EndPoint, p1, p2, m_MoveObject;

    public int m_Category;

    BezierCurve m_Curve;
    double m_currency;

    float CurveLenght;

    public void SetCurrency(double i_currency, Transform i_startpos)
    {
        m_currency = i_currency;
        m_StartPoint = i_startpos;
        // The integer overload gives 5 to 14, so flights last 0.5 to 1.4 seconds.
        MaxTime = Random.Range(5, 15) * 0.1f;
        NowTime = 0;
        this.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        p1.position = BezierCurve.GetOffsetPoint(m_StartPoint.position, m_EndPoint.position, m_p1t1, m_p1t2);
        p2.position = BezierCurve.GetOffsetPoint(m_StartPoint.position, m_EndPoint.position, m_p2t1, m_p2t2);
        m_Curve = new BezierCurve(m_StartPoint.position, p1.position, p2.position, m_EndPoint.position);
    }

    void Update()
    {
        NowTime += Time.deltaTime;
        if (NowTime > MaxTime)
        {
            this.gameObject.SetActive(false);
            NowTime = 0;

            if (m_Category == 0)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("OnCoin");
                PXSave.earnCurrency(InGameCurrency.coin, m_currency);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(m_currency), 20, 1, new Vector3(m_MoveObject.localPosition.x + 100, m_MoveObject.localPosition.y + 200, 0), 3.5f, 2f);
            }
            else if (m_Category == 1)
            {
                DarkTonic.MasterAudio.MasterAudio.PlaySoundAndForget("Gem");
                PXSave.earnCurrency(InGameCurrency.gem, m_currency);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(m_currency), 20, 2, new Vector3(m_MoveObject.localPosition.x + 100, m_MoveObject.localPosition.y + 200, 0), 3.5f, 2f);
            }
            else
            {
                PXSave.earnCurrency(InGameCurrency.TransCrystal, m_currency);
                FloatTextPanel.FloatShow(ACValue.instance.SetString(m_currency), 20, 3, new Vector3(m_MoveObject.localPosition.x + 100, m_MoveObject.localPosition.y + 200, 0), 3.5f, 2f);
            }

            PxTapGameControl.instance.UpdateUI(null, null);
        }
        // Fraction of the flight, e.g. 0.5 of 1 second gives 0.5. After finishing, NowTime is 0,
        // so the object is placed back at the start.
        float t = NowTime / MaxTime;
        m_MoveObject.position = m_Curve.GetPointAtTime(t);
    }
}
