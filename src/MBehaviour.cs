using UnityEngine;

/// <summary>
/// The base of the screens: shows or hides its object and reaches its collider.
/// </summary>
public class MBehaviour : MonoBehaviour
{
    public Collider collider
    {
        get { return GetComponent<Collider>(); }
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }
}
