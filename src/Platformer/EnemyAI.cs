/*
 * Moves a 2D enemy at constant horizontal speed, reversing on a timer or when a raycast ahead
 * meets a collider on the wall layers. Start caches the Rigidbody2D and seeds the direction and
 * countdown that Update then reads every frame. Flip is the only place that toggles direction and
 * mirrors the object, so the velocity sign and the facing change together.
 */
using UnityEngine;

namespace Platformer
{
    public class EnemyAI : MonoBehaviour
    {
        public float moveSpeed = 1f;

        [Header("Direction de départ")]
        public bool startMovingRight = true;

        public float wallCheckDistance = 0.5f;
        public LayerMask ground;
        public LayerMask wall;

        public float changeDirectionTime = 5f;
        private Rigidbody2D rigidbodyEAI;
        private bool isMovingRight;
        private float directionTimer;


        void Start()
        {
            rigidbodyEAI = GetComponent<Rigidbody2D>();
            isMovingRight = startMovingRight; // Utilise la direction configurée dans Unity
            directionTimer = changeDirectionTime;
        }

        void Update()
        {
            // Mouvement de l'ennemi
            rigidbodyEAI.linearVelocity = new Vector2(moveSpeed * (isMovingRight ? 1 : -1), rigidbodyEAI.linearVelocity.y);

            // Minuterie pour changer de direction
            directionTimer -= Time.deltaTime;
            if (directionTimer <= 0f)
            {
                Flip();
                // Restarting the countdown after each timed flip makes turns recur every
                // changeDirectionTime seconds.
                directionTimer = changeDirectionTime;
            }

            // Vérifier si l'ennemi est bloqué par un mur
            if (IsHittingWall())
            {
                Flip();
            }
        }

        bool IsHittingWall()
        {
            // Starts the ray half a unit ahead on the facing side, for example at x + 0.5 when
            // moving right.
            Vector2 position = transform.position + new Vector3(isMovingRight ? 0.5f : -0.5f, 0, 0);
            Vector2 direction = isMovingRight ? Vector2.right : Vector2.left;

            RaycastHit2D hit = Physics2D.Raycast(position, direction, wallCheckDistance, wall);
            return hit.collider != null;
        }

        void Flip()
        {
            isMovingRight = !isMovingRight;
            // Negating the x scale mirrors the object to match the new direction.
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }
    }
}
