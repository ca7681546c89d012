/*
 * Shows rising numbers by cloning one hidden template label. Awake records the single instance and
 * hides the template; FloatShow places and colours a copy beside the template; the Rise coroutine,
 * run on the instance, lifts the copy and destroys it. FloatShow needs Awake to have run first.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Floating numbers: each FloatShow copies the template label, which rises and is removed after
/// its duration. Styles: 0 damage, 1 coin, 2 gem, 3 TransCrystal, 4 TonTon damage.
/// </summary>
public class FloatTextPanel : MonoBehaviour
{
    public static FloatTextPanel instance;

    public UILabel m_Template;

    static readonly Color[] m_StyleColor = { Color.white, Color.yellow, new Color(0, 1, 1), new Color(1, 0, 1), Color.red };

    void Awake()
    {
        instance = this;
        m_Template.gameObject.SetActive(false);
    }

    public static void FloatShow(string text, int size, int style, Vector3 position, float scale, float duration)
    {
        UILabel label = Instantiate(instance.m_Template) as UILabel;
        label.transform.parent = instance.m_Template.transform.parent;
        label.transform.localPosition = position;
        label.transform.localScale = Vector3.one * scale;
        label.text = text;
        // style indexes the five colours, so only 0 to 4 work; a style of 5 throws
        // IndexOutOfRangeException.
        label.color = m_StyleColor[style];
        label.gameObject.SetActive(true);
        instance.StartCoroutine(instance.Rise(label, duration));
    }

    IEnumerator Rise(UILabel label, float duration)
    {
        for (float t = 0; t < duration; t += Time.deltaTime)
        {
            // At 100 units per second, a duration of 2 lifts the label about 200 units before it
            // is destroyed.
            label.transform.localPosition += Vector3.up * 100f * Time.deltaTime;
            yield return null;
        }
        Destroy(label.gameObject);
    }
}
