// The scenes, built in code as the editor would lay them out: objects, components, inspector fields, buttons.
using System;
using Platformer;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer of the enemy's patrol walls. EnemyAI gets the mask 1 &lt;&lt; 8 = 256, which selects
    /// this layer alone.
    /// </summary>
    public const int WallLayer = 8;

    /// <summary>Registers every scene; the two URLs are the scores API's routes.</summary>
    public static void Register(string sendScoreUrl, string getScoresUrl, string videoPath)
    {
        // Each name maps to the method that builds that scene in code. These are the names that
        // the buttons' sceneName fields and LoadScene use.
        SceneManager.AddScene("Intro", Intro);
        SceneManager.AddScene("Menu", Menu);
        SceneManager.AddScene("Monde", Monde);
        // Level takes the coin count, the exit's tag, the scene the exit leads to, and the level
        // Recommencer restarts. Both second levels are tagged GG and lead to GG, and each restart
        // goes back to its world's first level.
        SceneManager.AddScene("Niveau1", () => Level(15, "NextLevel", "Niveau2", "Niveau1"));
        SceneManager.AddScene("Niveau2", () => Level(15, "GG", "GG", "Niveau1"));
        SceneManager.AddScene("GR1", () => Level(45, "NextLevel", "GR2", "GR1"));
        SceneManager.AddScene("GR2", () => Level(45, "GG", "GG", "GR1"));
        SceneManager.AddScene("GG", () => GG(sendScoreUrl));
        SceneManager.AddScene("Scores", Scores);
        SceneManager.AddScene("Classement", () => Classement(getScoresUrl));
        SceneManager.AddScene("Video", () => Video(videoPath));
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are relative to the parent. An object
    /// made inactive here is skipped with its subtree when the built scene is woken, and
    /// GameObject.Find cannot reach it until something activates it.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, 0);
        if (!active) g.SetActive(false);
        return g;
    }

    static T With<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component =>
        Obj(name, parent, x, y).AddComponent<T>();

    /// <summary>A button whose onClick calls the Click of its own T, as the inspector joins them.</summary>
    static T Clickable<T>(string name, Transform parent = null) where T : MonoBehaviour
    {
        Button b = With<Button>(name, parent);
        T c = b.gameObject.AddComponent<T>();
        // Binds the method named Click on the new component. A T with no Click that fits
        // UnityAction makes CreateDelegate throw while the scene is being built.
        b.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), c, "Click"));
        return c;
    }

    static void Music(string clip)
    {
        SceneAudioSettings s = With<SceneAudioSettings>("MusiqueScene");
        s.sceneMusic = new AudioClip(clip);
    }

    static void GoTo(string name, Transform parent, string scene) => Clickable<OnClick>(name, parent).sceneName = scene;

    static void Intro()
    {
        // Variables is created only in this scene. Its Awake keeps the first instance across loads
        // and destroys any later copy, so later scenes share this one through Variables.instance.
        With<Variables>("Variables");
        With<AudioManager>("AudioManager");
        Music("intro");
        SceneLoader loader = With<SceneLoader>("SceneLoader");
        loader.sceneName = "Menu";
        loader.Seconds = 1f;
    }

    static void Menu()
    {
        Music("menu");
        // Name entry and the options panel start inactive, so only Accueil is live when the menu
        // opens.
        GameObject saisie = Obj("SaisieNom", active: false);
        GameObject accueil = Obj("Accueil");
        GameObject options = Obj("PanneauOptions", active: false);

        PlayerNameChecker checker = With<PlayerNameChecker>("PlayerNameChecker");
        checker.toHide = accueil;
        checker.toShow = saisie;

        PlayerNameManager manager = saisie.AddComponent<PlayerNameManager>();
        manager.nameInput = With<TMP_InputField>("NomJoueur", saisie.transform);
        manager.saveButton = With<Button>("Valider", saisie.transform);
        manager.toHideOnSave = saisie;
        manager.toShowOnSave = accueil;

        PlayerNameDisplay display = Obj("Joueur", accueil.transform).AddComponent<PlayerNameDisplay>();
        display.targetText = display.gameObject.AddComponent<TMP_Text>();

        GameObject cadre1 = Obj("Cadre1", accueil.transform, active: false);
        GameObject cadre2 = Obj("Cadre2", accueil.transform, active: false);
        // Each skin button gets both frames and, as GOtoUnhide, the frame of its own skin: Skin1
        // gets toto1 and Cadre1, Skin2 gets toto2 and Cadre2.
        foreach (var (name, skin, frame) in new[] { ("Skin1", "toto1", cadre1), ("Skin2", "toto2", cadre2) })
        {
            OnClickSelectSkin s = Clickable<OnClickSelectSkin>(name, accueil.transform);
            s.skinSelect = skin;
            s.toto1s = cadre1;
            s.toto2s = cadre2;
            s.GOtoUnhide = frame;
        }
        foreach (var (name, easy) in new[] { ("Facile", true), ("Difficile", false) })
        {
            OnClickMenu m = Clickable<OnClickMenu>(name, accueil.transform);
            m.sceneName = "Monde";
            m.newMode = easy;
        }
        Clickable<AfficheGameObject>("Options", accueil.transform).GOtoUnhide = options;
        GoTo("Scores", accueil.transform, "Scores");
        GoTo("Classement", accueil.transform, "Classement");
        GoTo("Video", accueil.transform, "Video");
        Clickable<OnClickQuite>("Quitter", accueil.transform);

        Clickable<MasqueGameObject>("Fermer", options.transform).GOtoHide = options;
        OnClickReset r = Clickable<OnClickReset>("Reset", options.transform);
        r.sceneToLoad = "Menu";
        r.toHide = options;
        // MortActive starts hidden and MortDesactive shown. ModeMort is given the first to unhide
        // and the second to hide.
        GameObject on = Obj("MortActive", options.transform, active: false);
        GameObject off = Obj("MortDesactive", options.transform);
        BoutonDeMort d = Clickable<BoutonDeMort>("ModeMort", options.transform);
        d.GOtoUnhide = on;
        d.GOtoHide = off;
        d.targetDeath = true;
    }

    static void Monde()
    {
        // The three regular worlds all open Niveau1 with their own newMonde. GR alone opens GR1
        // and also sets newMode false.
        foreach (string world in new[] { "Carteret", "Menton", "Paris" })
        {
            OnClickMenuSelect s = Clickable<OnClickMenuSelect>(world);
            s.sceneName = "Niveau1";
            s.newMonde = world;
        }
        selectGR g = Clickable<selectGR>("GR");
        g.sceneName = "GR1";
        g.newMonde = "GR";
        g.newMode = false;
    }

    /// <summary>
    /// The scale is the size, so a Box is width by height around (x, y), with no parent.
    /// </summary>
    static BoxCollider2D Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = With<BoxCollider2D>(name, null, x, y);
        box.transform.localScale = new Vector3(width, height, 1);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>A level: the player at 0 walks right over the coins to the exit; the enemy patrols to its left.</summary>
    static void Level(int coins, string exitTag, string exitScene, string firstLevel)
    {
        Music("niveau");
        // The ground is centred under the coins and 40 wider than their count. For 15 coins it is
        // centred at 7.5 and 55 wide, running from -20 to 35 with its top at y 0, under both walls
        // and the exit.
        Box("Sol", coins / 2f, -0.5f, coins + 40, 1);

        // With a default scale the player's box is one unit tall, so at y 0.5 it stands on the
        // ground's top at 0.
        GameObject player = Obj("Player", null, 0, 0.5f);
        player.tag = "Player";
        PlayerController controller = player.AddComponent<PlayerController>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<Animator>();
        controller.movingSpeed = 5f;
        controller.jumpForce = 7f;
        controller.coinCollectSound = new AudioClip("piece");
        controller.jumpSound = new AudioClip("saut");
        // Half a unit below the player's centre, the GroundCheck sits at y 0, on the ground's
        // surface.
        controller.groundCheck = Obj("GroundCheck", player.transform, 0, -0.5f).transform;
        // Sonde carries the Player tag with a 3D collider and body so that the 3D trigger Salle
        // can meet the player. Unity's 2D and 3D physics never interact.
        GameObject sonde = Obj("Sonde", player.transform);
        sonde.tag = "Player";
        sonde.AddComponent<BoxCollider>();
        sonde.AddComponent<Rigidbody>();

        // The death object starts hidden. GameManager moves it to the player and activates it once
        // PlayerController reports deathState.
        GameObject dead = Obj("DeathPlayer", active: false);
        dead.AddComponent<PlayerDeathState>().jumpForce = 5f;
        dead.AddComponent<Rigidbody2D>();

        GameManager manager = With<GameManager>("GameManager");
        manager.player = controller;
        manager.deathPlayer = dead;

        for (int i = 1; i <= coins; i++)
        {
            // Coin i sits at x i, so for 15 coins they fill x 1 to 15 at y 0.25, each a half-unit
            // square trigger.
            BoxCollider2D coin = Box("Coin" + i, i, 0.25f, 0.5f, 0.5f, true);
            coin.gameObject.tag = "Coin";
            coin.gameObject.AddComponent<AnimationCollectable>();
        }
        // The exit is two units past the last coin (x 17 for 15 coins) and two tall, spanning y 0
        // to 2.
        BoxCollider2D exit = Box("Sortie", coins + 2, 1, 1, 2, true);
        exit.gameObject.tag = exitTag;
        exit.gameObject.AddComponent<SceneTransition>().targetSceneName = exitScene;

        // The enemy patrols between two low walls, which the player can jump over.
        Box("MurGauche", -11, 0.5f, 1, 1).gameObject.layer = WallLayer;
        // The walls at -11 and -3 leave the enemy at -7 four units from each, all left of the
        // player's start at 0.
        Box("MurDroit", -3, 0.5f, 1, 1).gameObject.layer = WallLayer;
        GameObject enemy = Obj("Ennemi", null, -7, 0.5f);
        enemy.tag = "Enemy";
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<BoxCollider2D>();
        enemy.AddComponent<EnemyAI>().wall = 1 << WallLayer;

        // A 3D trigger 4 by 3 around (8, 1), covering x 6 to 10 and y -0.5 to 2.5, which the
        // player crosses on the way to the exit.
        BoxCollider room = With<BoxCollider>("Salle", null, 8, 1);
        room.size = new Vector3(4, 3, 1);
        room.isTrigger = true;
        Gestiondessalles zones = room.gameObject.AddComponent<Gestiondessalles>();
        zones.objectToUnhide = Obj("Interieur", null, 8, 1);
        zones.objectToHide = Obj("Exterieur", null, 8, 1);

        // Two units wide and 0.3 thick at (5, 4), above the coin row.
        GameObject platform = Obj("Plateforme", null, 5, 4);
        platform.transform.localScale = new Vector3(2, 0.3f, 1);
        platform.AddComponent<RotationOscillante>();
        platform.AddComponent<SpriteRenderer>();
        With<RotationAutourExtremite>("Pendule", null, 12, 5);

        AfficherSelonMonde decor = With<AfficherSelonMonde>("Decors");
        decor.objetAMasquer = Obj("Decor", decor.transform);
        decor.objetAAfficher = Obj("DecorGR", decor.transform, active: false);

        controller.joystick = With<Joystick>("Joystick");
        controller.jumpButton = With<Button>("Sauter");
        GoTo("Recommencer", null, firstLevel);
        GoTo("Menu", null, "Menu");

        // A shot from the right, at head height, as a shooter would fire it.
        BoxCollider2D bullet = Box("Balle", 6, 0.8f, 0.2f, 0.2f, true);
        // A 0.2 trigger at (6, 0.8), sent left toward the player's start at 0.
        bullet.gameObject.AddComponent<Balle>().Initialiser(Vector2.left);
    }

    static void GG(string sendScoreUrl)
    {
        Music("victoire");
        Text chrono = With<Text>("Chrono");
        chrono.gameObject.AddComponent<GG>().leChrono = chrono;
        With<WebGLScoreSender>("WebGLScoreSender").apiUrl = sendScoreUrl;
        GoTo("Scores", null, "Scores");
        GoTo("Menu", null, "Menu");
    }

    static void Scores()
    {
        UpdateLastScoreText scores = With<UpdateLastScoreText>("Scores");
        // Fills bestChronotxtA through bestChronotxtL and bestChronotxtGR by name. A key with no
        // such public field makes GetField return null, and SetValue then throws.
        foreach (string key in new[] { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "GR" })
            typeof(UpdateLastScoreText).GetField("bestChronotxt" + key).SetValue(scores, With<Text>("Score" + key));
        GoTo("Retour", null, "Menu");
    }

    static void Classement(string getScoresUrl)
    {
        LeaderboardDisplayFromAPI board = With<LeaderboardDisplayFromAPI>("Classement");
        board.baseApiUrl = getScoresUrl;
        // For each leaderboard type, content{type} and content{type}_Top1 get a fresh root object,
        // e.g. contentGR and contentGR_Top1.
        foreach (string type in new[] { "D", "H", "L", "GR" })
        {
            typeof(LeaderboardDisplayFromAPI).GetField("content" + type).SetValue(board, Obj("Liste" + type).transform);
            typeof(LeaderboardDisplayFromAPI).GetField("content" + type + "_Top1").SetValue(board, Obj("Top1" + type).transform);
        }
        // The row prefab lies outside the scene, inactive: only its copies show.
        GameObject row = Obj("Ligne", active: false);
        // The row holds three Text children, each on its own object named after its part.
        foreach (string part in new[] { "PlayerNameText", "ScoreText", "Top1NameText" }) With<Text>(part, row.transform);
        board.rowPrefab = row;
        GoTo("Retour", null, "Menu");
    }

    static void Video(string videoPath)
    {
        RawImage screen = With<RawImage>("Ecran");
        screen.gameObject.AddComponent<Button>();
        screen.gameObject.AddComponent<AspectRatioFitter>();
        VideoLecteurWebGL reader = With<VideoLecteurWebGL>("Lecteur");
        reader.ecran = screen;
        // The path chosen in Main: the --video argument or placeholder.mp4.
        reader.urlVideo = videoPath;
        GoTo("Retour", null, "Menu");
    }
}
