using UnityEngine;


namespace Platformer
{
    // Le joueur est projeté vers le haut à sa mort
    public class PlayerDeathState : MonoBehaviour
    {
        /// <summary>
        /// Impulse strength of the upward push when the death object starts.
        /// </summary>
        public float jumpForce;

        private Rigidbody2D rb;

        // Start is called before the first frame update
        void Start()
        {
            rb = GetComponent<Rigidbody2D>(); 
            
            // A single impulse when the object appears. After that, gravity alone moves it.
            rb.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);
        }
    }
}
