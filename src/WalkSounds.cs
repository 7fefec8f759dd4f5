/*
 * Forwards WalkSound calls on this child object to the Player on its parent.
 */
using UnityEngine;

[System.Serializable]
public class WalkSounds : MonoBehaviour
{
    private Player player;
    public void Awake()
    {
        player = transform.parent.GetComponent<Player>();
    }
    public void WalkSound()
    {
        player.WalkSound();
    }
}
