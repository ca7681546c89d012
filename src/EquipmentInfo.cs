using UnityEngine;

/// <summary>
/// Pop-up of one equipment item at a given place: its icon and level. A tap closes it.
/// </summary>
public class EquipmentInfo : MonoBehaviour
{
    public UISprite m_Icon;
    public UILabel m_Lv;

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = go => Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The index of item i_Id among the owned items of its group, or -1.
    /// </summary>
    public static int FindEM(int i_Group, string i_Id)
    {
        for (int i = 0; i < EquipmentFrom.GetEMQuantity(i_Group); i++)
        {
            if (EquipmentFrom.GetEMHave(i_Group, i, (int)EquipmentHave.name) == i_Id)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// The first digit of the item id names its group, counted from 1.
    /// </summary>
    public void ShowInfo(Vector3 i_Position, string i_Item)
    {
        int group = int.Parse(i_Item.Substring(0, 1)) - 1;
        m_Lv.text = "Lv " + EquipmentFrom.GetEMHave(group, FindEM(group, i_Item), (int)EquipmentHave.level);
        m_Icon.spriteName = i_Item;
        transform.localPosition = i_Position;
        gameObject.SetActive(true);
    }
}
