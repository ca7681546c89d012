/*
 * Runs an action after a delay on one hidden host object, which is created on first use and reused
 * afterwards. The coroutine waits either in scaled game time or in real seconds, so callers need
 * no MonoBehaviour of their own.
 */
using System;
using System.Collections;
using UnityEngine;

public class GoUtil : MonoBehaviour
{
    static GoUtil instance;

    /// <summary>
    /// Runs the action after the given seconds, counted in real time when ignoreTimeScale is set.
    /// </summary>
    public static void Delay(Action action, float seconds, bool ignoreTimeScale)
    {
        if (instance == null)
        {
            instance = new GameObject("GoUtil").AddComponent<GoUtil>();
        }
        instance.StartCoroutine(instance.DelayC(action, seconds, ignoreTimeScale));
    }

    IEnumerator DelayC(Action action, float seconds, bool ignoreTimeScale)
    {
        if (ignoreTimeScale)
        {
            // Real time keeps counting while Time.timeScale is 0, whereas WaitForSeconds would not
            // finish during a pause.
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
        }
        else
        {
            yield return new WaitForSeconds(seconds);
        }
        action();
    }
}
