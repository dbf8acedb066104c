/*
 * Deactivates the inspector-assigned object when Click runs, or logs a message if none is
 * assigned.
 */
using UnityEngine;

public class MasqueGameObject : MonoBehaviour
{
    public GameObject GOtoHide;
    public void Click()
    {
        if (GOtoHide != null)
            GOtoHide.SetActive(false);
        else
            print("GOtoHide n'a pas été assigné dans l'inspecteur.");
    }

}
