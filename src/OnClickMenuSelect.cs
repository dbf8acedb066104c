/*
 * Click loads the configured scene and records the chosen world name in the shared
 * Platformer.Variables instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class OnClickMenuSelect : MonoBehaviour
{
    public string sceneName;
    public string newMonde;
    
    Platformer.Variables variables;

    public void Click()
    {
        SceneManager.LoadScene(sceneName);
        if (Platformer.Variables.instance != null)
        {
            // Scene loading completes on a later frame, so the new scene already sees this world
            // name.
            Platformer.Variables.instance.Monde =  newMonde;
            print("Monde Choisi: " + newMonde);
            }
        else{
            print("Variables n'est pas accessible !");
    }   }
}
