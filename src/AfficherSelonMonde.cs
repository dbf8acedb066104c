/*
 * At start, reads the shared Monde string from Platformer.Variables.instance. When it equals "GR",
 * it hides one assigned object and shows the other; any other world name is only logged.
 */
using UnityEngine;

public class AfficherSelonMonde : MonoBehaviour
{
    public GameObject objetAMasquer;
    public GameObject objetAAfficher;

    void Start()
    {
        // Without the shared instance nothing changes, so both objects keep the state they have in
        // the scene.
        if (Platformer.Variables.instance != null)
        {
            string monde = Platformer.Variables.instance.Monde;

            if (monde == "GR")
            {
                if (objetAMasquer != null)
                    objetAMasquer.SetActive(false);

                if (objetAAfficher != null)
                    objetAAfficher.SetActive(true);

                print("Mode GR détecté : objets modifiés.");
            }
            else
            {
                print("Mode normal (" + monde + ") : aucun changement.");
            }
        }
        else
        {
            print("Variables.instance est null !");
        }
    }
}
