/*
 * Scrolls a map texture vertically, activates it sized to a sprite, and destroys it on close.
 */
using UnityEngine;

public class BattleMapItem : MonoBehaviour
{
    private const float m_offsetScale = 0.01666f;
    public int m_MapNumber;
    public Renderer m_MapRenderer;
    public GameObject m_texture;

    public void UpdateMap(float i_Movement)
    {
        // The offset wraps at 1: movement 60 gives 0.9996.
        m_MapRenderer.material.mainTextureOffset = new Vector2(0, (i_Movement * m_offsetScale) % 1.0f);
    }

    public void OpenMap(UISprite i_MapScale)
    {
        gameObject.SetActive(true);
        m_texture.transform.localScale = new Vector3(i_MapScale.width, i_MapScale.height);
    }

    public void CloseMap()
    {
        Destroy(gameObject);
    }
}
