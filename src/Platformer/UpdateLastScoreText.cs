/*
 * Shows the saved best times on screen, one per score key. Awake reads the thirteen PlayerPrefs
 * strings "scoreA" through "scoreL" plus "scoreGR", and Start then copies each one into its
 * matching Text field. PlayerController writes these same keys when the player reaches a "GG"
 * trigger, storing the elapsed time with two decimals. Each key covers one combination of world,
 * easy mode and lastScore. A key that was never written shows the fallback "Pas de score".
 */
using UnityEngine;
using UnityEngine.UI; // Pour utiliser Unity UI Text

namespace Platformer
{
    /// <summary>
    /// Every Text field is optional, and an unassigned one is skipped, so a scene can show only
    /// some of the thirteen times.
    /// </summary>
    public class UpdateLastScoreText : MonoBehaviour
    {
        private Variables variables;

        
        // score en PLayer Prefs
        public Text bestChronotxtA; 
        public Text bestChronotxtB; 
        public Text bestChronotxtC; 
        public Text bestChronotxtD; 
        public Text bestChronotxtE; 
        public Text bestChronotxtF; 
        public Text bestChronotxtG; 
        public Text bestChronotxtH; 
        public Text bestChronotxtI; 
        public Text bestChronotxtJ; 
        public Text bestChronotxtK; 
        public Text bestChronotxtL; 
        public Text bestChronotxtGR; 

        /// <summary>
        /// These hold the PlayerPrefs values, filled in Awake and read only in Start.
        /// </summary>
        string scoreA; 
        string scoreB; 
        string scoreC; 
        string scoreD; 
        string scoreE; 
        string scoreF; 
        string scoreG; 
        string scoreH; 
        string scoreI; 
        string scoreJ; 
        string scoreK; 
        string scoreL; 
        string scoreGR; 

        // Awake is called when the script instance is being loaded
        private void Awake()
        {
            // Keep this fallback identical to PlayerController's, which checks for "Pas de score"
            // to store a first time. For example, a stored "12.34" is shown as "12.34", and a
            // missing key is shown as "Pas de score".
            scoreA = PlayerPrefs.GetString("scoreA", "Pas de score");     
            scoreB = PlayerPrefs.GetString("scoreB", "Pas de score");    
            scoreC = PlayerPrefs.GetString("scoreC", "Pas de score");    
            scoreD = PlayerPrefs.GetString("scoreD", "Pas de score");    
            scoreE = PlayerPrefs.GetString("scoreE", "Pas de score");    
            scoreF = PlayerPrefs.GetString("scoreF", "Pas de score");    
            scoreG = PlayerPrefs.GetString("scoreG", "Pas de score");    
            scoreH = PlayerPrefs.GetString("scoreH", "Pas de score");    
            scoreI = PlayerPrefs.GetString("scoreI", "Pas de score");    
            scoreJ = PlayerPrefs.GetString("scoreJ", "Pas de score");    
            scoreK = PlayerPrefs.GetString("scoreK", "Pas de score");    
            scoreL = PlayerPrefs.GetString("scoreL", "Pas de score");    
            scoreGR = PlayerPrefs.GetString("scoreGR", "Pas de score");                   
        }

        /// <summary>
        /// Start runs after Awake on the same object, so all thirteen strings are already loaded
        /// here.
        /// </summary>
        private void Start()
        {
            // Met à jour le texte uniquement si le champ texte est assigné
            if (bestChronotxtA != null)
            {
                // The stored string is shown unchanged, with no unit, unlike GG, which appends " s
                // !".
                bestChronotxtA.text = scoreA;
            }            

            if (bestChronotxtB != null)
            {
                bestChronotxtB.text = scoreB;
            }   

            if (bestChronotxtC != null)
            {
                bestChronotxtC.text = scoreC;
            }  

            if (bestChronotxtD != null)
            {
                bestChronotxtD.text = scoreD;
            }    

            if (bestChronotxtE != null)
            {
                bestChronotxtE.text = scoreE;
            }        
 
            if (bestChronotxtF != null)
            {
                bestChronotxtF.text = scoreF;
            }  

            if (bestChronotxtG != null)
            {
                bestChronotxtG.text = scoreG;
            }   

            if (bestChronotxtH != null)
            {
                bestChronotxtH.text = scoreH;
            }   

            if (bestChronotxtI != null)
            {
                bestChronotxtI.text = scoreI;
            }   

            if (bestChronotxtJ != null)
            {
                bestChronotxtJ.text = scoreJ;
            }  

            if (bestChronotxtK != null)
            {
                bestChronotxtK.text = scoreK;
            }   

            if (bestChronotxtL != null)
            {
                bestChronotxtL.text = scoreL;
            }   

            if (bestChronotxtGR != null)
            {
                // "scoreGR" is written only for the "GR" world outside easy mode with a lastScore
                // of 90. Until such a run ends, this text shows the fallback.
                bestChronotxtGR.text = scoreGR;
            } 
                                                                                                                                                        
        }
    }
}
