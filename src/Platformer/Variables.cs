using UnityEngine;

namespace Platformer
{
    /// <summary>
    /// Values shared between scenes: created in the first scene and kept across every load.
    /// </summary>
    public class Variables : MonoBehaviour
    {
        public static Variables instance;

        public string Monde;        // Carteret, Menton, Paris ou GR
        public bool easyMode;       // mode facile ou difficile
        public string bestChrono;   // temps de la dernière arrivée, formaté à 2 décimales
        public int totalPoint;      // pièces ramassées depuis le début du monde
        public int lastScore;       // pièces ramassées à l'arrivée

        void Awake()
        {
            // Seule la première instance est gardée
            if (instance == null)
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
