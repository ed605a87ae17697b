/*
 * At Start, destroys every GameObject except the main camera's and those carrying a RealTime
 * component, then loads the first scene in the build.
 */
using UnityEngine;


public class ReturnToLogin : MonoBehaviour
{
    void Start()
    {
        var objs = FindObjectsOfType(typeof(GameObject));
        foreach (var o in objs) {
            var go = o as GameObject;
            if (go == Camera.main.gameObject) {
                continue;
            }
            if (go.GetComponent<RealTime>() != null)
                continue;
            Destroy(go);
        }
        Application.LoadLevel(0);
    }
}
