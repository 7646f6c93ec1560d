using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Shakes an object in place.
/// </summary>
public class ShakeManager : MonoBehaviour
{
    readonly System.Random random = new System.Random();

    /// <summary>
    /// For time seconds, every interval seconds, moves the target by a random offset of at most
    /// power on x and y from where it started; then puts it back and calls onEnd.
    /// </summary>
    public IEnumerator RunAnime(Transform target, float time, float power, float interval, Action onEnd)
    {
        Vector3 start = target.localPosition;
        float end = Time.time + time;
        while (Time.time < end)
        {
            target.localPosition = new Vector3(start.x + Offset(power), start.y + Offset(power), start.z);
            yield return new WaitForSeconds(interval);
        }
        target.localPosition = start;
        if (onEnd != null)
        {
            onEnd();
        }
    }

    float Offset(float power)
    {
        return ((float)random.NextDouble() * 2f - 1f) * power;
    }
}
