using UnityEngine;

namespace Platformer
{
    /// <summary>
    /// Switches two objects when no player name is stored yet or when the stored name still equals
    /// targetName.
    /// </summary>
    public class PlayerNameChecker : MonoBehaviour
    {
        [Header("Nom cible à comparer")]
        public string targetName = "player name";

        [Header("GameObjects à afficher/masquer")]
        public GameObject toHide; 
        public GameObject toShow; 

        void Start()
        {  
            // Récupère le nom depuis PlayerPrefs
            string currentName = PlayerPrefs.GetString("PlayerName", null);

            // Si le nom est absent ou égal au targetName, on bascule l'affichage
            if (string.IsNullOrEmpty(currentName) || currentName == targetName)
            {
                // Masque le GameObject toHide
                if (toHide != null)
                {
                    // Each object is optional. When the name does not match, neither object is
                    // touched and both keep their scene state.
                    toHide.SetActive(false);
                }

                // Affiche le GameObject toShow
                if (toShow != null)
                {
                    toShow.SetActive(true);
                }
            }
        }
    }
}
