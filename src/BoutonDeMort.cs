using UnityEngine;

public class BoutonDeMort : MonoBehaviour
{
    public GameObject GOtoUnhide; // Référence vers le GameObject à afficher
    public GameObject GOtoHide; // Référence vers le GameObject à masquer
    public bool targetDeath; // Définit si on passe en mode de mort ou non

    // Cette fonction sera appelée lors du clic sur le bouton
    public void Click()
    {
        // Debug pour vérifier si le bouton est cliqué
        print("Bouton cliqué");
        
        // Si GOtoUnhide est assigné, l'activer
        if (GOtoUnhide != null)
        {
            print("Activation de GOtoUnhide");
            GOtoUnhide.SetActive(true);
        }
        else
        {
            print("GOtoUnhide n'a pas été assigné dans l'inspecteur.");
        }

        // Si GOtoHide est assigné, le masquer
        if (GOtoHide != null)
        {
            print("Désactivation de GOtoHide");
            GOtoHide.SetActive(false);
        }
        else
        {
            print("GOtoHide n'a pas été assigné dans l'inspecteur.");
        
    }
        // A missing key reads as 0, which means not in death mode.
        bool isDeath = PlayerPrefs.GetInt("deathMode") == 1;

        print($"Mode de mort actuel: {isDeath}");
        // PlayerPrefs has no bool type, so true is stored as 1 and false as 0.
        PlayerPrefs.SetInt("deathMode", targetDeath ? 1 : 0);
        PlayerPrefs.Save();

        print($"Nouveau mode de mort défini sur : {targetDeath}");

    }
}
