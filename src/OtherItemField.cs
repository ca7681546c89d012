using UnityEngine;

/// <summary>
/// Holds the paid item slots; opening and closing only toggle the object.
/// </summary>
public class OtherItemField : MonoBehaviour
{
    public CashItem[] m_CashItem;

    public void OpenUI()
    {
        gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
