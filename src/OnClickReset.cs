/*
 * Click wipes all saved PlayerPrefs, restores a default player name, hides an optional UI object
 * and loads the configured scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class OnClickReset : MonoBehaviour
{
    [Header("Nom de la scène à charger")]
    public string sceneToLoad = "NomDeTaScene";
    
    [Header("UI à masquer après reset")]
    public GameObject toHide;              // GameObject à masquer

    public void Click()
    {
        PlayerPrefs.DeleteAll();
        // DeleteAll also removes keys such as PlayerID and the scores, so WebGLScoreSender
        // generates a fresh ID the next time it wakes.
        PlayerPrefs.SetString("PlayerName", "player name");
        PlayerPrefs.Save();
        print("PlayerPrefs réinitialisés. PlayerName = 'player name'");

        // Masquer le GameObject avant de changer de scène
        if (toHide != null)
            toHide.SetActive(false);
        
        // An empty scene name skips loading and only logs a message.
        if (!string.IsNullOrEmpty(sceneToLoad))
        {
            SceneManager.LoadScene(sceneToLoad);
        }
        else
        {
            print("Aucune scène spécifiée à charger.");
        }
    }
}
