/*
 * At start, shows the saved player name after a prefix in the assigned TextMeshPro text.
 */
using UnityEngine;
using TMPro;

public class PlayerNameDisplay : MonoBehaviour
{
    public TMP_Text targetText;

    public string prefix = "Joueur : ";

    void Start()
    {
        // Falls back to "Inconnu" when no name has ever been saved.
        string playerName = PlayerPrefs.GetString("PlayerName", "Inconnu");
        if (targetText != null)
        {
            targetText.text = prefix + playerName;
        }
        else
        {
            print("Aucun champ texte assigné à PlayerNameDisplay.");
        }
    }
}
