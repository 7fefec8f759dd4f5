/*
 * Publishes the inspector wind force and sprite rotation as static values each frame, read by
 * Player and Cleaner.
 */
using UnityEngine;

[System.Serializable]
public class RotationManager : MonoBehaviour
{
    public Vector2 localForce;
    public Vector3 localRotation;
    public static Vector2 force;
    public static Quaternion rotation;
    public void Update()
    {
        force = localForce;
        rotation = Quaternion.Euler(localRotation);
    }
}
