using UnityEngine;

public class RotationOscillante : MonoBehaviour
{
    [Header("Paramètres de rotation")]
    public float vitesseRotation = 30f;
    public float angleMax = 45f;
    public bool pivoterDepuisDroite = false;
    
    private bool directionHoraire = true;// true = horaire, false = anti-horaire
    /// <summary>
    /// The pivot is fixed in world space at Start, so moving the object later does not move the
    /// pivot.
    /// </summary>
    private Vector3 pivotInitial;
    private float angleActuel = 0f;

    void Start()
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            float halfWidth = sr.bounds.size.x / 2f;
            // Bounds are in world space. With a sprite 2 units wide, the pivot sits 1 unit left of
            // the centre, or right if pivoterDepuisDroite is set.
            pivotInitial = transform.position + new Vector3(pivoterDepuisDroite ? halfWidth : -halfWidth, 0, 0);
        }
        else
        {
            print("Aucun SpriteRenderer trouvé sur l'objet. Le pivot par défaut sera utilisé.");
            pivotInitial = transform.position;
        }
    }

    void Update()
    {
        float angleRotation = vitesseRotation * Time.deltaTime;
        if (!directionHoraire)
        {
            angleRotation = -angleRotation;
        }

        // Appliquer la rotation autour du pivot
        transform.RotateAround(pivotInitial, Vector3.forward, angleRotation);

        // Mettre à jour l'angle actuel
        angleActuel += angleRotation;

        // Si l'angle dépasse les bornes, on change la direction de la rotation
        if (Mathf.Abs(angleActuel) > angleMax)
        {
            angleActuel = Mathf.Clamp(angleActuel, -angleMax, angleMax);  // Limiter l'angle

            directionHoraire = !directionHoraire;  // Inverser la direction de rotation
        }
    }
}
