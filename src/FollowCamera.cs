using System.Collections.Generic;
using UnityEngine;

public class FollowCamera : MonoBehaviour
{
    public Transform target;

    /// <summary>
    /// The named cameras; while none of them is shown, the camera follows the target.
    /// </summary>
    public List<GameObject> cameras = new List<GameObject>();

    public void ChangeCameraByNameWithFade(string cameraName, float fadeIn, float fadeOut)
    {
        for (int i = 0; i < cameras.Count; i++)
        {
            cameras[i].SetActive(cameras[i].name == cameraName);
        }
    }
}
