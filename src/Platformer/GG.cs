using UnityEngine;
using UnityEngine.UI;

namespace Platformer
{
    /// <summary>
    /// Shows the finishing time recorded by PlayerController when it reached GG. That value is set
    /// before the scene loads.
    /// </summary>
    public class GG : MonoBehaviour
    {
        private Variables variables;

        public Text leChrono;       // GG - temps du Meilleur Chrono ..    

        void Start()
        {
            
            // Le chrono est l'unique qui fonctionne sur InterfaceCounterGG
            if (leChrono != null)
            {
                // bestChrono is already formatted to two decimals, so only the unit is added.
                leChrono.text = Variables.instance.bestChrono + " s !";
            }
        }
        // Update is called once per frame
        void Update()
        {
            
        }
    }
}
