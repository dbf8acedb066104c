/*
 * Click loads the configured scene and sets the easy-mode flag on the shared Platformer.Variables
 * instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnClickMenu : MonoBehaviour
{
    public string sceneName;
    public bool newMode;
    
    Platformer.Variables variables;

    public void Click()
    {
        SceneManager.LoadScene(sceneName);
        // LoadScene completes on a later frame, so the flag is already set when the new scene
        // starts.
        if (Platformer.Variables.instance != null)
        {
            Platformer.Variables.instance.easyMode = newMode;
            print("Easy Mode set to: " + newMode);
        }
        else{
            print("Variables n'est pas accessible !");
    }
    }
}
