/*
 * Click loads the configured scene and sets both the world name and the easy-mode flag on the
 * shared Platformer.Variables instance, doing what the two separate menu buttons each do.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class selectGR : MonoBehaviour
{
    public string sceneName;
    public string newMonde;
    public bool newMode;
    
    Platformer.Variables variables;

    public void Click()
    {
        SceneManager.LoadScene(sceneName);
        // If the shared instance is missing, neither value is set and only a message is logged.
        if (Platformer.Variables.instance != null)
        {
            Platformer.Variables.instance.Monde =  newMonde;
            print("Monde Choisi: " + newMonde);
            
            Platformer.Variables.instance.easyMode = newMode;
            print("Easy Mode set to: " + newMode);
            
        }
        else{
            print("Variables n'est pas accessible !");
    }   }
}
