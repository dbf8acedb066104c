/*
 * Moves a projectile in a fixed direction at constant speed until it touches any trigger or its
 * lifetime runs out.
 */
using UnityEngine;

public class Balle : MonoBehaviour
{
    public float vitesse = 10f;
    public float dureeDeVie = 5f; // Durée en secondes

    private Vector2 direction;

    public void Initialiser(Vector2 direction)
    {
        // Normalized so the speed equals vitesse whatever the input length; until this runs,
        // direction is zero and no self-destroy timer is set.
        this.direction = direction.normalized;
        Destroy(gameObject, dureeDeVie);
    }

    void Update()
    {
        transform.Translate(direction * vitesse * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(gameObject);
    }
}
