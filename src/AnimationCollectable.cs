/*
 * Rocks the object about its Z axis, swinging sinusoidally between -maxAngle and +maxAngle degrees
 * around its starting tilt while X and Y stay unchanged.
 */
using UnityEngine;

public class AnimationCollectable : MonoBehaviour
{
    [Header("Paramètres d'oscillation")]
    public float maxAngle = 15f;
    public float speed = 2f;

    private float initialRotationZ;

    void Start()
    {
        initialRotationZ = transform.eulerAngles.z;
    }

    void Update()
    {
        // With speed 2, one full swing cycle takes about 3.14 seconds (2π / 2).
        float offsetAngle = Mathf.Sin(Time.time * speed) * maxAngle;
        transform.rotation = Quaternion.Euler(
            transform.eulerAngles.x,
            transform.eulerAngles.y,
            initialRotationZ + offsetAngle
        );
    }
}
