/*
 * Click loads the scene whose name is set in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnClick : MonoBehaviour
{
    public string sceneName;
    public void Click()
    {
       SceneManager.LoadScene(sceneName);
    }
}
