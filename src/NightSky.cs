/*
 * Copies the camera's rotation each frame, after Update-phase movement has run.
 */
using UnityEngine;

[System.Serializable]
public class NightSky : MonoBehaviour
{
    public Transform cam;
    public void LateUpdate()
    {
        transform.rotation = cam.rotation;
    }
}
