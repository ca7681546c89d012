using UnityEngine;

/// <summary>
/// Tile of one owned equipment item: icon, grade frame, level, the "new" mask and the mark of
/// the item the hero wears.
/// </summary>
public class EquipmentItem : MonoBehaviour
{
    public UISprite m_FromUI;
    public UISprite m_Equipment;
    public UILabel m_Lv;
    public GameObject m_NewMask;
    public GameObject m_PutOn;
    /// <summary>
    /// The item's index within its group.
    /// </summary>
    public int m_EMNumber;

    public void OpenUI()
    {
        gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows item i_Number of group i_Group; fields 1 and 3 are its key and grade.
    /// </summary>
    public void SetEMList(int i_Group, int i_Number, bool i_isPutOn)
    {
        m_EMNumber = i_Number;
        m_Equipment.spriteName = EquipmentFrom.GetEMHave(i_Group, i_Number, (int)EquipmentHave.name);
        m_FromUI.spriteName = PxTapGameControl.instance.m_Clontrol.m_EquipmentField.m_EmStockUI.GetFrameSprite(int.Parse(EquipmentFrom.GetEMHave(i_Group, i_Number, 3)));
        m_Lv.text = "Lv " + EquipmentFrom.GetEMHave(i_Group, i_Number, (int)EquipmentHave.level);
        m_NewMask.SetActive(EquipmentFrom.instance.m_NewEMItem.Contains(EquipmentFrom.GetEMHave(i_Group, i_Number, 1)));
        m_PutOn.SetActive(i_isPutOn);
        OpenUI();
    }
}
