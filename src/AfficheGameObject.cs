/*
 * Activates the inspector-assigned object when Click runs, or logs a message if none is assigned.
 */
using UnityEngine;

public class AfficheGameObject : MonoBehaviour
{
    public GameObject GOtoUnhide;
    public void Click()
    {
        if (GOtoUnhide != null)
            GOtoUnhide.SetActive(true);
        else
            print("GOtoUnhide n'a pas été assigné dans l'inspecteur.");
    }
}
