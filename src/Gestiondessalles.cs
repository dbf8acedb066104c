using UnityEngine;

public class Gestiondessalles : MonoBehaviour
{
    public GameObject objectToUnhide; // Objet à afficher quand le joueur est dans la zone
    public GameObject objectToHide; // Objet à masquer quand le joueur est dans la zone

    /// <summary>
    /// The starting state matches the player being outside the zone, the same state OnTriggerExit
    /// restores.
    /// </summary>
    void Start()
    {
        // Assurez-vous que l'objet à afficher est masqué au début du jeu
        if (objectToUnhide != null)
        {
            objectToUnhide.SetActive(false);
        }

        // Assurez-vous que l'objet à masquer est visible au début du jeu
        if (objectToHide != null)
        {
            objectToHide.SetActive(true);
        }
    }

    /// <summary>
    /// This is the 3D physics callback. It fires only for 3D colliders, one of them with a
    /// Rigidbody; 2D colliders never reach it.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        print("Un objet est entré dans la zone : " + other.gameObject.name);

        // Vérifie si l'objet qui entre dans la zone est le joueur
        if (other.CompareTag("Player"))
        {
            print("Le joueur est entré dans la zone !");
            // Both objects must be assigned for the zone to react to the player.
            objectToUnhide.SetActive(true);   // Affiche l'objet à afficher
            objectToHide.SetActive(false);    // Masque l'objet à masquer
        }
    }

    void OnTriggerExit(Collider other)
    {
        print("Un objet est sorti de la zone : " + other.gameObject.name);

        // Vérifie si l'objet qui sort de la zone est le joueur
        if (other.CompareTag("Player"))
        {
            print("Le joueur est sorti de la zone !");
        objectToUnhide.SetActive(false);  // Masque l'objet à afficher
        objectToHide.SetActive(true);    // Affiche l'objet à masquer
        }
    }
}
