/*
 * Tints the button and its two labels white when enabled and grey otherwise; the greyed labels
 * also get 0.59 alpha, while the sprite stays opaque.
 */
using UnityEngine;

public class BuyLevelBtn : MonoBehaviour
{
    public UISprite m_Btn;
    public UILabel m_LevelTop;
    public UILabel m_LevelBot;

    public void SetButtonColor(bool i_State)
    {
        m_Btn.color = i_State ? new Color(1f, 1f, 1f) : new Color(0.59f, 0.59f, 0.59f);

        m_LevelTop.color = i_State ? new Color(1f, 1f, 1f, 1f) : new Color(0.59f, 0.59f, 0.59f, 0.59f);
        m_LevelBot.color = i_State ? new Color(1f, 1f, 1f, 1f) : new Color(0.59f, 0.59f, 0.59f, 0.59f);
    }
}
