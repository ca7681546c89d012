using UnityEngine;

/// <summary>
/// A lasting effect: shown by SetOpen until SetClose.
/// </summary>
public class GFXS : MonoBehaviour
{
    public void SetOpen(Vector3 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
    }

    public void SetClose()
    {
        gameObject.SetActive(false);
    }
}
