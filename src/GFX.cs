using System.Collections;
using UnityEngine;

/// <summary>
/// A one-shot effect: Setup shows it at a place and it hides itself after lifeTime seconds.
/// </summary>
public class GFX : MonoBehaviour
{
    public float lifeTime = 1f;

    public void Setup(Vector3 position)
    {
        transform.position = position;
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Life());
    }

    IEnumerator Life()
    {
        yield return new WaitForSeconds(lifeTime);
        gameObject.SetActive(false);
    }
}
