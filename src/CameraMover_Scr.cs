using System.Collections;
using UnityEngine;

public class CameraMover_Scr : MonoBehaviour
{
    /// <summary>
    /// Coroutine that flies the main camera through the points in order, spending an equal share
    /// of time seconds on each, then puts the camera back where it was on its rig.
    /// </summary>
    public static IEnumerator CameraMoveEnum(Transform[] points, float time)
    {
        Transform cam = Camera.main.transform;
        Vector3 startPosition = cam.localPosition;
        Quaternion startRotation = cam.localRotation;
        float stepTime = time / points.Length;
        foreach (Transform point in points)
        {
            Vector3 from = cam.position;
            Quaternion fromRotation = cam.rotation;
            for (float t = 0; t < 1f; t += Time.deltaTime / stepTime)
            {
                cam.position = from + (point.position - from) * t;
                cam.rotation = Quaternion.Lerp(fromRotation, point.rotation, t);
                yield return null;
            }
            cam.position = point.position;
            cam.rotation = point.rotation;
        }
        cam.localPosition = startPosition;
        cam.localRotation = startRotation;
    }
}
