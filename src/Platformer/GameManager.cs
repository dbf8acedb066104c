using UnityEngine;

namespace Platformer
{
    /// <summary>
    /// One per level: counts the chrono, adds the coins to Variables and swaps the player for
    /// its death object when PlayerController sets deathState.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;

        public PlayerController player;
        public GameObject deathPlayer;   // objet affiché à la mort du joueur

        public float elapsedTime;        // chrono en secondes
        private bool timerRunning = true;

        void Awake()
        {
            instance = this;
        }

        void Update()
        {
            if (timerRunning)
            {
                elapsedTime += Time.deltaTime;
            }

            // Le joueur est mort : on le cache et on affiche le joueur mort à sa place
            if (player != null && player.deathState && player.gameObject.activeSelf)
            {
                player.gameObject.SetActive(false);
                if (deathPlayer != null)
                {
                    deathPlayer.transform.position = player.transform.position;
                    deathPlayer.SetActive(true);
                }
            }
        }

        public void AddCoin(int amount)
        {
            if (Variables.instance != null)
            {
                Variables.instance.totalPoint += amount;
            }
        }

        public void StopTimer()
        {
            timerRunning = false;
        }
    }
}
