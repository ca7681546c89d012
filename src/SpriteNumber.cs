/*
 * Draws a number as a row of digit sprites, filling m_Number from the last digit, and shows one
 * separator for each full group of three digits after the first; the integer overloads format
 * through ToString.
 */
using UnityEngine;

public class SpriteNumber : MonoBehaviour {

    public string m_HeadText = null;
    public UISprite[] m_Number;
    public GameObject[] m_Dot;
    public UITable m_Table;
    public UIGrid m_Grid;

    public void SetNumber(long i_num)
    {
        SetNumber(i_num.ToString());
    }

    public void SetNumber(int i_num)
    {
        SetNumber(i_num.ToString());
    }

    public void SetNumber(ulong i_num)
    {
        SetNumber(i_num.ToString());
    }

    public void SetNumber(string i_numText)
    {
        for (int x = 0; x < m_Number.Length; x++)
        {
            if (i_numText.Length > x)
            {
                m_Number[x].gameObject.SetActive(true);
                // Index x counts from the right, so m_Number[0] holds the units digit; each sprite
                // name is m_HeadText followed by the digit character.
                m_Number[x].spriteName = m_HeadText + i_numText[i_numText.Length - 1 - x];
            }
            else
            {
                m_Number[x].gameObject.SetActive(false);
            }
        }
        
        // Example: "1234567" has 7 characters, and (7-1)/3 = 2, so the first two m_Dot objects are
        // shown.
        long m_DotVaule = (i_numText.Length-1)/3;
        for (int x = 0; x < m_Dot.Length; x++)
        {
            m_Dot[x].SetActive(x< m_DotVaule);
        }
        
        // Changing which objects are active changes the layout, so the table and grid are told to
        // reposition.
        if (m_Table != null)
            m_Table.repositionNow = true;

        if (m_Grid != null)
            m_Grid.repositionNow = true;
    }
}
