/*
 * Waits the given seconds by checking real time each frame, ignoring Time.timeScale.
 */
using System.Collections;
using UnityEngine;

public static class CoroutineUtil {

    public static IEnumerator WaitForRealSecond(float time) {
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time) {
            yield return null;
        }
    }
}
