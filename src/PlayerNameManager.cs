using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PlayerNameManager : MonoBehaviour
{
    public TMP_InputField nameInput;
    public Button saveButton;

    [Header("Affichage après validation")]
    public GameObject toHideOnSave;   // L'objet à masquer
    public GameObject toShowOnSave;   // L'objet à afficher

    void Start()
    {
        // Vérifier si un nom existe déjà
        if (PlayerPrefs.HasKey("PlayerName"))
        {
            // Prefills the field with the saved name so the player can edit it rather than retype
            // it.
            nameInput.text = PlayerPrefs.GetString("PlayerName");
        }

        // Ajouter l'événement sur le bouton
        saveButton.onClick.AddListener(SavePlayerName);
    }

    void SavePlayerName()
    {
        string playerName = nameInput.text;

        // Only an empty field is rejected. Whitespace alone still counts as a name.
        if (!string.IsNullOrEmpty(playerName))
        {
            PlayerPrefs.SetString("PlayerName", playerName);
            PlayerPrefs.Save();
            print("Nom du joueur enregistré : " + playerName);

            // Cacher et afficher les objets assignés
            if (toHideOnSave != null) toHideOnSave.SetActive(false);
            if (toShowOnSave != null) toShowOnSave.SetActive(true);
        }
        else
        {
            print("Le champ est vide, nom non enregistré.");
        }
    }
}
