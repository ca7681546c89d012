/*
 * Sets up m_Obj at its own position whenever this object is enabled and deactivates it whenever
 * this object is disabled.
 */
using UnityEngine;

public class Skill14 : MonoBehaviour {

    public GFX m_Obj;

    void OnEnable()
    {
        if (m_Obj != null)
        {
            m_Obj.Setup(m_Obj.transform.position);
        }
    }

    void OnDisable()
    {
        if (m_Obj != null)
        {
            m_Obj.SetActive(false);
        }
    }
}
