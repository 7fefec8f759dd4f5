/*
 * Waits seven seconds after start, then loads the scene named Scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

[System.Serializable]
public class SceneLoader : MonoBehaviour
{
    public IEnumerator Start()
    {
        yield return new WaitForSeconds(7);
        SceneManager.LoadScene("Scene");
    }
}
