/*
 * Holds a map scale sprite reference; enabling the object does nothing.
 */
using UnityEngine;

public class UIScel : MonoBehaviour {

    public UISprite m_MapScale;

    void OnEnable()
    {
    }
}
