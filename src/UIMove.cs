using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the widget in, waits DelayTime, then fades it out again.
/// </summary>
public class UIMove : MonoBehaviour
{

    public float DelayTime = 3;
	private UIWidget myWidget;
	private float fadeInTimer = 0;
	private float flyInTimer = 0;
	public float fadeInSpeed;
	public float flyInSpeed;
	public Vector3 flyInOrigin = Vector3.zero;
	private Vector3 origPos;
	private Vector3 startPos;

    /// <summary>
    /// Resets both timers so a repeated call starts a fresh fade; a running coroutine is not
    /// stopped.
    /// </summary>
    public void Show()
    {
        fadeInTimer = 0;
        flyInTimer = 0;
        StartCoroutine(Move());
    }

	void Start ()
	{
		myWidget = GetComponent<UIWidget> ();
	}
	
	IEnumerator Move()
	{


		// Ends once either timer is clamped to exactly 1; flyInTimer is computed but never moves
		// the widget.
		while (fadeInTimer != 1 && flyInTimer != 1) {
			fadeInTimer += Time.deltaTime * fadeInSpeed;
			flyInTimer += Time.deltaTime * flyInSpeed;
            fadeInTimer=Mathf.Clamp (fadeInTimer, 0f, 1f);
            flyInTimer=Mathf.Clamp (flyInTimer, 0f, 1f);
            myWidget.alpha = Mathf.Lerp (0f, 1f, fadeInTimer);
            yield return new WaitForSeconds (Time.deltaTime);
		}

        yield return new WaitForSeconds(DelayTime);

        myWidget.alpha = 1;
		// Runs until both timers are back at 0, so a flyInSpeed of 0 (flyInTimer at 0) still fades.
		while (fadeInTimer != 0 || flyInTimer != 0) {
			fadeInTimer -= Time.deltaTime * fadeInSpeed;
			fadeInTimer=Mathf.Clamp (fadeInTimer, 0f, 1f);
			flyInTimer -= Time.deltaTime * flyInSpeed;
			flyInTimer = Mathf.Clamp (flyInTimer, 0f, 1f);
			myWidget.alpha = Mathf.Lerp (0f, 1f, fadeInTimer);
			yield return new WaitForSeconds (Time.deltaTime);
		}
	}
}
