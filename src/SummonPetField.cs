/*
 * Shows or hides this pet summon panel by activating its game object; m_Item is held but not used
 * here.
 */
using UnityEngine;

public class SummonPetField : MonoBehaviour {

    public PetItem[] m_Item;

    public void OpenUI()
    {
        gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }
}
