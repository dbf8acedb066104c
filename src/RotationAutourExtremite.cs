/*
 * Swings the object back and forth about its own Z axis and reverses direction once the
 * accumulated angle reaches ±angleMax.
 */
using UnityEngine;

public class RotationAutourExtremite : MonoBehaviour
{
    [Header("Paramètres de rotation")]
    public float vitesseRotation = 30f;
    public float angleMax = 45f;
    public bool pivoterDepuisDroite = false;

    private bool sensHoraire = true;
    private float angleActuel = 0f;

    void Update()
    {
        // At 30 degrees per second and 60 fps, each frame turns 0.5 degrees, with the sign set by
        // the current direction.
        float delta = vitesseRotation * Time.deltaTime * (sensHoraire ? 1f : -1f);
        transform.Rotate(0f, 0f, delta);

        angleActuel += delta;

        if (Mathf.Abs(angleActuel) >= angleMax)
        {
            angleActuel = Mathf.Clamp(angleActuel, -angleMax, angleMax);
            sensHoraire = !sensHoraire;
        }
    }
}
