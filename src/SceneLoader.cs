/*
 * On start, waits Seconds, then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public string sceneName;
    public float Seconds;

    void Start()
    {
        StartCoroutine(LoadSceneAfterDelay());
    }

    System.Collections.IEnumerator LoadSceneAfterDelay()
    {
        // WaitForSeconds uses scaled time, so a time scale of 0 delays the load indefinitely.
        yield return new WaitForSeconds(Seconds);
        SceneManager.LoadScene(sceneName);
    }
}
