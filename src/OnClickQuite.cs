/*
 * Click quits the application; the call has no effect inside the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnClickQuite : MonoBehaviour
{
    public void Click()
    {
        Application.Quit();
    }
}
