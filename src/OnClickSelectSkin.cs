using UnityEngine;
using Platformer;

public class OnClickSelectSkin : MonoBehaviour
{
    public GameObject GOtoUnhide;
    public string skinSelect;
    private string skinPlayer;
    public GameObject toto1s;
    public GameObject toto2s;
    public void start()
    {
    }

    /// <summary>
    /// toto1s, toto2s and GOtoUnhide must all be assigned before Click runs.
    /// </summary>
    public void Click()
    {
        // Désactiver les objets toto1s et toto2s
        toto1s.SetActive(false);
        toto2s.SetActive(false);

        // Afficher l'objet GOtoUnhide
        GOtoUnhide.SetActive(true);

        // Sauvegarder le skin sélectionné dans PlayerPrefs
        PlayerPrefs.SetString("skinPlayer", skinSelect);
        PlayerPrefs.Save();

        // Vérification si la valeur a bien été sauvegardée
        if (PlayerPrefs.HasKey("skinPlayer"))
        {
            string savedSkin = PlayerPrefs.GetString("skinPlayer");
            print("skinPlayer: " + savedSkin);
        }

        }

}
