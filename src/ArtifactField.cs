/*
 * Holds a buy item and an item array, and shows or hides its object on request.
 */
using UnityEngine;

public class ArtifactField : MonoBehaviour
{
    public AFBuyItem m_AFBuyItem;
    public AFItem[] m_AFItem;

    public void OpenUI()
    {
        gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
