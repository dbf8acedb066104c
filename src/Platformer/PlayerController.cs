using UnityEngine;
using UnityEngine.UI;  // Pour utiliser l'UI Button
namespace Platformer
{
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Units per second. Update multiplies it by Time.deltaTime, so the speed does not depend on
    /// frame rate.
    /// </summary>
    public float movingSpeed; // la vitesse de déplacement vers la gauche ou la droite
    private float moveInput;  // la direction c'est  - 1 ou + 1
    /// <summary>
    /// Starts false, so the sprite is assumed to face left until the first Flip.
    /// </summary>
    private bool facingRight = false;
    
    [HideInInspector] public bool deathState;

    public float jumpForce;

    private bool isGrounded;
    /// <summary>
    /// Ground is tested in a 0.2 radius circle around this point, so place it at the player's feet.
    /// </summary>
    public Transform groundCheck;  // on va attribuer la dernière position en bas
    private Rigidbody2D rbPlayerController;
    private Animator animator;
    // **Audio**
    private AudioSource audioSource;
    public AudioClip coinCollectSound;
    public AudioClip jumpSound;

    public Joystick joystick;
    public Button jumpButton;

    public bool flipAtStart;


    // scores
    public bool easyMode;  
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
    float scoreFloat; 
    float bestChronoFloat;

    private GameSettings gameSettings;



    // Start is called before the first frame update
    private void Start()
    {
        rbPlayerController = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
        // A new AudioSource is added each time Start runs and is shared by the jump and coin
        // sounds.
        audioSource = gameObject.AddComponent<AudioSource>();
        
        // Vérifier si l'état de retournement initial est activé
        if (flipAtStart)
        {
            // Flip toggles facingRight and the scale together, so the two stay in step from the
            // first frame.
            Flip();
        }
         // Ajouter un écouteur d'événement au bouton pour détecter les clics
        if (jumpButton != null)
        {
            // The button calls Jump directly, without going through Update, which is why Jump
            // checks isGrounded itself.
            jumpButton.onClick.AddListener(Jump);  // Ajouter la méthode Jump au bouton
        }
    }

    // FixedUpdate is called at a fixed interval and is independent of frame rate
    void FixedUpdate()
    {
        // Grounding is refreshed at the physics rate. Update reads whatever value the last physics
        // step left.
        CheckGround();
    }
    // Update is called once per frame
    private void Update()
    {
        // A joystick tilt beyond 0.1 takes priority. Otherwise the keyboard axis is used, so
        // either input works without the other.
        moveInput = (joystick != null) && (Mathf.Abs(joystick.Horizontal) > 0.1f)
                            ? joystick.Horizontal
                            : Input.GetAxis("Horizontal");
        if(Mathf.Abs(moveInput) > 0.1f)
        {
            // Flip only changes the scale, so transform.right stays the same and the sign of
            // moveInput alone gives the direction.
            Vector3 direction = transform.right * moveInput;
            // MoveTowards moves at most movingSpeed * deltaTime per frame. With speed 5 and a 0.02
            // s frame, the player moves 0.1 units; a half tilt of 0.5 moves the same 0.1, because
            // the target is 0.5 away.
            transform.position = Vector3.MoveTowards(transform.position,
                                                    transform.position + direction,
                                                    movingSpeed * Time.deltaTime);
                                                    
            // playerState values: 0 idle, 1 running, 2 in the air.
            animator.SetInteger("playerState", 1); // on va vers direction Running
        } else if(isGrounded)
        {
            // Idle is only set on the ground, so stopping mid-air does not cut the air animation.
            animator.SetInteger("playerState", 0);  // on est en IDLE appuie pas sur le jumpSimple
        }
        

        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown("joystick button 0"))
        {
            // Space or joystick button 0 only jump when grounded. Jump checks this again for the
            // UI button.
            if (isGrounded) { Jump(); }
        }

        if (!isGrounded)
        {
            // This runs after the running branch on purpose: being airborne overrides running in
            // the animation.
            animator.SetInteger("playerState", 2); // on est en l'air
        }

        // The 0 cases do not flip, so the player keeps the last facing when input stops.
        if(!facingRight && moveInput > 0)   // on regarde à gauche et on se déplace à droite
        {
            Flip();                         // on retourne le joueur
        } else if(facingRight && moveInput <0)
        {
            Flip();
        }
    }

    /// <summary>
    /// Public so the UI button can call it. An impulse is applied once per call, and only on the
    /// ground.
    /// </summary>
    public void Jump()
    {
        if (isGrounded)
        {
            // on fait sauter le player
            rbPlayerController.AddForce(transform.up * jumpForce, ForceMode2D.Impulse);
            // Sets the air state at once instead of waiting for the next ground check.
            animator.SetInteger("playerState", 2);
            // Jouer le son de saut
            if (jumpSound != null)
            {
                audioSource.PlayOneShot(jumpSound);
            }
        }
    }

    void Flip()
    {
        facingRight = !facingRight;

        Vector3 scale = transform.localScale;
        // Negating x mirrors the sprite and its children. Calling it twice restores the original
        // scale.
        scale.x *= -1;
        transform.localScale = scale;
    }
      // il faut déterminer si le joueur est en l'air ou sur le sol
    void CheckGround()
    {
        // The circle can overlap several colliders, including the player's own if it reaches them.
        Collider2D[] collider = Physics2D.OverlapCircleAll(groundCheck.position, 0.2f);
        // At least two colliders are required. A single collider in the circle does not count as
        // ground.
        isGrounded = collider.Length > 1;
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        // Vérifie si le joueur entre en collision avec quelque chose portant le tag "Enemy"
        if (other.gameObject.CompareTag("Enemy"))
        {
            // Enemies only kill in hard mode. In easy mode a collision has no effect here.
            if (Variables.instance != null && Variables.instance.easyMode == false) // mode hard actif
            {
                deathState = true; // Active l'état de mort
                // The point total is cleared at death, so a later finish cannot keep points from
                // this run.
                Variables.instance.totalPoint = 0; // Réinitialise le score
            }
        }
    }
    // Pour ramasser les coins
    private void OnTriggerEnter2D(Collider2D other)
    {
        // On Ramasse les coins
        if(other.CompareTag("Coin"))
        {
            if (GameManager.instance != null)
            {
                // One coin per trigger. The coin is destroyed just below, so it cannot be counted
                // twice.
                GameManager.instance.AddCoin(1);  // Ajouter 1 coin au score à chaque coin ramassé
            }
            
            // Jouer le son du coin ramassé
            if (audioSource != null && coinCollectSound != null)
            {
                audioSource.PlayOneShot(coinCollectSound);
            }
            
            // Destroyed after the sound starts. The AudioSource is on the player, so the sound
            // keeps playing.
            Destroy(other.gameObject);  // on détruit le coin collider
        }
        // changer de Niveau 
        if(other.CompareTag("NextLevel") || other.CompareTag("GG"))
        {  
            // Récupérer le composant SceneTransition attaché au GameObject avec le collider
            SceneTransition sceneTransition = other.GetComponent<SceneTransition>();

            // A missing component or an empty scene name keeps the player in the current scene.
            if(sceneTransition != null && !string.IsNullOrEmpty(sceneTransition.targetSceneName))
            {                            
                // charger la scène cible
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneTransition.targetSceneName);
            }
            // Tag GG : fin du jeu
            if(other.CompareTag("GG") && (GameManager.instance != null))
            {
                // The total is copied before it is reset. The best-time rules below read lastScore
                // to tell a full collection (30, or 90 for GR) from a partial one.
                Variables.instance.lastScore = Variables.instance.totalPoint;
                Variables.instance.totalPoint = 0; // Réinitialise le score //  ne pas afficher le score dans InterfaceCounterGG

                // GG on arrête le chrono
                float elapsedTime = GameManager.instance.elapsedTime;
                // Two decimals, for example 73.456 s becomes "73.46". The string is stored and
                // shown, and is parsed back for comparison with the current culture, the same
                // culture that formatted it.
                Variables.instance.bestChrono = elapsedTime.ToString("F2");   // Formatage à 2 décimales
                // The elapsed time is read before the timer stops, so the recorded value is the
                // finishing time.
                GameManager.instance.StopTimer();
 
                // Ecriture des scores
                //le score A facile chronos monde Carteret
                
                if(Variables.instance.Monde == "Carteret" && Variables.instance.easyMode == true && Variables.instance.lastScore != 30)
                {
                    // Each world has four keys, one per combination of mode and full collection. A
                    // gets Carteret, easy mode, not all 30 points. Only one block can match a
                    // given finish.
                    print("Score A =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    // mettre en palce la lecture dans PlayerPrefs..
                    scoreA = PlayerPrefs.GetString("scoreA", "Pas de score");       
                    print(scoreA);

                    // "Pas de score" is the sentinel for a missing key and is also what the score
                    // screen shows. The first finish stores its time directly.
                    if(scoreA == "Pas de score") // On met le premier score
                    {   
                        // On enregistre le temps pour será comparado para timepo do jogador novamente        
                        PlayerPrefs.SetString("scoreA", Variables.instance.bestChrono);
                        // Alternativa: permite salvar todas as alterações imediatamente (útil antes de fechar o jogo)
                        PlayerPrefs.Save();
                    } 
                    // ELse On comare le nombre enregistré avec le nombre du GR = bestChrono
                    if (float.TryParse(scoreA, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        // A lower time is better. An equal time keeps the stored value.
                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreA", Variables.instance.bestChrono);
                            // Alternativa: permite salvar todas as alterações imediatamente (útil antes de fechar o jogo)
                            PlayerPrefs.Save();
                            scoreA = PlayerPrefs.GetString("scoreA");
                            print("Nouveau Score A" + scoreA);
                        }
                    }                    
                }

                // B  difficile vitas monde Carteret  
                if(Variables.instance.Monde == "Carteret" && Variables.instance.easyMode == true && Variables.instance.lastScore == 30)
                {
                    print("Score B =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    scoreB = PlayerPrefs.GetString("scoreB", "Pas de score");       
                    print(scoreB);

                    if(scoreB == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreB", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreB, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreB", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreB = PlayerPrefs.GetString("scoreB");
                            print("Nouveau Score B" + scoreB);
                        }
                    }                            
                }

                // C hardcore chronos monde Carteret
                if(Variables.instance.Monde == "Carteret" && Variables.instance.easyMode == false && Variables.instance.lastScore != 30)
                {
                    print("Score C =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);
                    scoreC = PlayerPrefs.GetString("scoreC", "Pas de score");       
                    print(scoreC);

                    if(scoreC == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreC", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreC, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreC", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreC = PlayerPrefs.GetString("scoreC");
                            print("Nouveau Score C" + scoreC);
                        }
                    }                        
                }

                // D vitas hardcore Carteret
                if(Variables.instance.Monde == "Carteret" && Variables.instance.easyMode == false && Variables.instance.lastScore == 30)
                {
                    print("Score D =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);
                    scoreD = PlayerPrefs.GetString("scoreD", "Pas de score");       
                    print(scoreD);

                    if(scoreD == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreD", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreD, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreD", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreD = PlayerPrefs.GetString("scoreD");
                            print("Nouveau Score D" + scoreD);
                        }
                    }                        
                }

                // E  Menton vitas facile chronos 
                if(Variables.instance.Monde == "Menton" && Variables.instance.easyMode == true && Variables.instance.lastScore != 30)
                {
                    print("Score E =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    // mettre en palce la lecture dans PlayerPrefs..
                    scoreE = PlayerPrefs.GetString("scoreE", "Pas de score");       
                    print(scoreE);

                    if(scoreE == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreE", Variables.instance.bestChrono);
                        // Alternativa: permite salvar todas as alterações imediatamente (útil antes de fechar o jogo)
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreE, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreE", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreE = PlayerPrefs.GetString("scoreE");
                            print("Nouveau Score E" + scoreE);
                        }
                    }                                    
                }

                //F  Menton difficile vitas monde  
                if(Variables.instance.Monde == "Menton" && Variables.instance.easyMode == true && Variables.instance.lastScore == 30)
                {
                    print("Score F =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);
                    scoreF = PlayerPrefs.GetString("scoreF", "Pas de score");       
                    print(scoreF);

                    if(scoreF == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreF", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreF, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreF", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreF = PlayerPrefs.GetString("scoreF");
                            print("Nouveau Score F" + scoreF);
                        }
                    }                             
                }

                //G  Menton hardcore chronos 
                if(Variables.instance.Monde == "Menton" && Variables.instance.easyMode == false && Variables.instance.lastScore != 30)
                {
                    print("Score G =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);
                    scoreG = PlayerPrefs.GetString("scoreG", "Pas de score");       
                    print(scoreG);

                    if(scoreG == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreG", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreG, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreG", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreG = PlayerPrefs.GetString("scoreG");
                            print("Nouveau Score G" + scoreG);
                        }
                    }                            
                }

                //H  Menton vitas hardcore chronos monde
                if(Variables.instance.Monde == "Menton" && Variables.instance.easyMode == false && Variables.instance.lastScore == 30)
                {
                    print("Score H =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);
                    scoreH = PlayerPrefs.GetString("scoreH", "Pas de score");       
                    print(scoreH);

                    if(scoreH == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreH", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreH, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreH", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreH = PlayerPrefs.GetString("scoreH");
                            print("Nouveau Score H" + scoreH);
                        }
                    }                            
                }

                // I   Paris vitas facile chronos monde Paris V
                if(Variables.instance.Monde == "Paris" && Variables.instance.easyMode == true && Variables.instance.lastScore != 30)
                {
                    print("Score I =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    // mettre en palce la lecture dans PlayerPrefs..
                    scoreI = PlayerPrefs.GetString("scoreI", "Pas de score");       
                    print(scoreI);

                    if(scoreI == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreI", Variables.instance.bestChrono);
                        // Alternativa: permite salvar todas as alterações imediatamente (útil antes de fechar o jogo)
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreI, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreI", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreI = PlayerPrefs.GetString("scoreI");
                            print("Nouveau Score I" + scoreI);
                        }
                    }
                       
                }


                // J
                if(Variables.instance.Monde == "Paris" && Variables.instance.easyMode == true && Variables.instance.lastScore == 30)
                {
                    print("Score J =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    scoreJ = PlayerPrefs.GetString("scoreJ", "Pas de score");       
                    print(scoreJ);

                    if(scoreJ == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreJ", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreJ, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreJ", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreJ = PlayerPrefs.GetString("scoreJ");
                            print("Nouveau Score J" + scoreJ);
                        }
                    }                               
                }


                // K
                if(Variables.instance.Monde == "Paris" && Variables.instance.easyMode == false && Variables.instance.lastScore != 30)
                {
                    print("Score K =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    scoreK = PlayerPrefs.GetString("scoreK", "Pas de score");       
                    print(scoreK);

                    if(scoreK == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreK", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreK, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreK", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreK = PlayerPrefs.GetString("scoreK");
                            print("Nouveau Score K" + scoreK);
                        }
                    }                               
                }


                // L
                if(Variables.instance.Monde == "Paris" && Variables.instance.easyMode == false && Variables.instance.lastScore == 30)
                {
                    print("Score L =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    scoreL = PlayerPrefs.GetString("scoreL", "Pas de score");       
                    print(scoreL);

                    if(scoreL == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreL", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                    } 
                    if (float.TryParse(scoreL, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreL", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreL = PlayerPrefs.GetString("scoreL");
                            print("Nouveau Score L" + scoreL);
                        }
                    }                            
                }


                // M
                if(Variables.instance.Monde == "GR" && Variables.instance.easyMode == false && Variables.instance.lastScore == 90)
                {
                    print("Score GR =" + "Monde: " + Variables.instance.Monde + ", " + string.Format("EasyMode: {0}, ", Variables.instance.easyMode) + string.Format("Coeurs: {0}, ", Variables.instance.lastScore) + "Temps: " + Variables.instance.bestChrono);

                    scoreGR = PlayerPrefs.GetString("scoreGR", "Pas de score");       
                    print(scoreGR);

                    if(scoreGR == "Pas de score") // On met le premier score
                    {                    
                        PlayerPrefs.SetString("scoreGR", Variables.instance.bestChrono);
                        PlayerPrefs.Save();
                        print("Nouveau Score GR" + scoreGR);
                    } 
                    if (float.TryParse(scoreGR, out scoreFloat) && float.TryParse(Variables.instance.bestChrono, out bestChronoFloat))
                    {
                        print(scoreFloat + bestChronoFloat);

                        if (scoreFloat > bestChronoFloat) // On met à jour les données  <   <    <  Meilleur temps
                        {
                            PlayerPrefs.SetString("scoreGR", Variables.instance.bestChrono);
                            PlayerPrefs.Save();
                            scoreGR = PlayerPrefs.GetString("scoreGR");
                            print("Nouveau Score GR" + scoreGR);
                        }
                    }                    
                }   
            }
        }
    }
}
}
