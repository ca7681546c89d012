using System.Collections;
using UnityEngine;

/// <summary>
/// A one-shot effect: Setup shows it at a place and it hides itself lifeTime seconds after it
/// shows (later than Setup while a parent is hidden).
/// </summary>
public class GFX : MonoBehaviour
{
    public float lifeTime = 1f;

    public void Setup(Vector3 position)
    {
        transform.position = position;
        if (gameObject.activeInHierarchy)
        {
            OnEnable();
        }
        gameObject.SetActive(true);
    }

    void OnEnable()
    {
        StopAllCoroutines();
        StartCoroutine(Life());
    }

    IEnumerator Life()
    {
        yield return new WaitForSeconds(lifeTime);
        gameObject.SetActive(false);
    }
}
