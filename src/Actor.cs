using UnityEngine;

/// <summary>
/// Base of the battlefield actors: a behaviour with a hit box, the area that takes taps in local
/// units (scaled by the object's localScale).
/// </summary>
public class Actor : MonoBehaviour
{
    [System.Serializable]
    public class HitBox
    {
        public Vector2 Size = new Vector2(1f, 1f);
    }

    public HitBox hitbox = new HitBox();
}
