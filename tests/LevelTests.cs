/*
 * Plays level scenes of the shared game through axis, key and joystick input and checks the
 * outcome frame by frame: movement, coins, jumps, enemies, the run to GG, the GR room swap and
 * swinging objects. Each test starts through Level, which resets the axis and the Variables
 * singleton, because both outlive a scene in the one hosted game.
 */
using Platformer;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Host;

public class LevelTests
{
    /// <summary>
    /// Looked up on each use, so it is null once the player object has been destroyed.
    /// </summary>
    static GameObject Player => Find("Player");

    /// <summary>
    /// Axis, world, mode and points are reset before Load, which also wipes PlayerPrefs, so nothing
    /// held or saved by an earlier test reaches the level.
    /// </summary>
    static void Level(string scene, string world = "Carteret", bool easy = true)
    {
        Frames(1);
        Input.SetAxis("Horizontal", 0);
        Variables.instance.Monde = world;
        Variables.instance.easyMode = easy;
        Variables.instance.totalPoint = 0;
        Load(scene);
        Frames(5);
    }

    /// <summary>
    /// Maps Unity's 0 to 360 z rotation into a signed angle, so a tilt to the left reads negative:
    /// 345 becomes -15 while 14 stays 14.
    /// </summary>
    static float Angle(GameObject g) => g.transform.eulerAngles.z > 180 ? g.transform.eulerAngles.z - 360 : g.transform.eulerAngles.z;

    [Fact]
    public void Keys_move_the_player_and_a_coin_is_collected()
    {
        Level("Niveau1");
        float x = Player.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        Frames(10);
        Input.SetAxis("Horizontal", 0);
        // Ten frames at full axis must give exactly one unit, 0.1 per frame, which reaches Coin1
        // but not Coin2.
        Assert.Equal(x + 1f, Player.transform.position.x, 2);
        Assert.Equal(1, Variables.instance.totalPoint);
        Assert.Null(Find("Coin1"));
        Assert.NotNull(Find("Coin2"));
    }

    [Fact]
    public void Joystick_takes_priority_over_the_keys_only_beyond_a_tenth()
    {
        Level("Niveau1");
        Joystick stick = Find("Joystick").GetComponent<Joystick>();
        Input.SetAxis("Horizontal", -1);
        // A drag of 0.05 is under a tenth, so the held left key still steers; the later 0.5 drag
        // overrides it to the right.
        stick.OnDrag(new Vector2(0.05f, 0));
        float x = Player.transform.position.x;
        Frames(5);
        Assert.True(Player.transform.position.x < x - 0.4f);
        stick.OnDrag(new Vector2(0.5f, 0));
        x = Player.transform.position.x;
        Frames(5);
        stick.OnPointerUp();
        Input.SetAxis("Horizontal", 0);
        Assert.True(Player.transform.position.x > x + 0.4f);
    }

    [Fact]
    public void Space_jumps_from_the_ground_and_the_player_lands_again()
    {
        Level("Niveau1");
        float ground = Player.transform.position.y, top = ground;
        Input.PressKey("space");
        for (int i = 0; i < 120; i++) { Frames(1); top = System.Math.Max(top, Player.transform.position.y); }
        Assert.True(top > ground + 2f);
        Assert.Equal(ground, Player.transform.position.y, 1);
        Input.PressKey("space");
        Frames(10);
        // The player is still airborne ten frames after a jump, so the next press tests a jump in
        // mid-air.
        Assert.True(Player.transform.position.y > ground + 0.3f);
        Input.PressKey("space");
        Frames(1);
        Assert.True(Player.GetComponent<Rigidbody2D>().linearVelocity.y < 7f); // no second jump in the air
    }

    [Fact]
    public void Enemy_patrols_and_turns_at_the_wall()
    {
        Level("Niveau1");
        GameObject enemy = Find("Ennemi");
        float right = -100;
        for (int i = 0; i < 200; i++) { Frames(1); right = System.Math.Max(right, enemy.transform.position.x); }
        // The rightmost x marks where the wall stops the enemy; ending over a unit left of it with
        // a negative x scale shows it turned.
        Assert.InRange(right, -4.6f, -4f);
        Assert.True(enemy.transform.position.x < right - 1f);
        Assert.True(enemy.transform.localScale.x < 0);
    }

    [Fact]
    public void Enemy_also_turns_when_its_timer_runs_out()
    {
        // Sets a one-second timer when the scene loads, and is removed straight after so later
        // loads keep the scene's own value.
        System.Action<Scene, LoadSceneMode> shorten = (s, m) => Find("Ennemi").GetComponent<EnemyAI>().changeDirectionTime = 1f;
        SceneManager.sceneLoaded += shorten;
        Level("Niveau1");
        SceneManager.sceneLoaded -= shorten;
        Frames(50);
        float x = Find("Ennemi").transform.position.x;
        Frames(20);
        // Moving left while still well short of the wall seen in the patrol test shows the turn
        // came from the timer.
        Assert.True(x < -5.5f);
        Assert.True(Find("Ennemi").transform.position.x < x - 0.2f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Touching_the_enemy_kills_only_in_hard_mode(bool easy)
    {
        Level("Niveau1", easy: easy);
        Variables.instance.totalPoint = 5;
        // This spot overlaps the enemy; hard mode swaps the player for DeathPlayer and resets the
        // points, easy mode keeps both.
        Player.transform.position = new Vector3(-5.9f, 0.5f, 0);
        Frames(30);
        Assert.Equal(easy, Player != null);
        Assert.Equal(!easy, Find("DeathPlayer") != null);
        Assert.Equal(easy ? 5 : 0, Variables.instance.totalPoint);
    }

    [Fact]
    public void Two_levels_lead_to_GG_with_the_chrono_and_best_time()
    {
        Level("Niveau1");
        Input.SetAxis("Horizontal", 1);
        for (int i = 0; i < 250 && Host.Scene == "Niveau1"; i++) Frames(1);
        Assert.Equal("Niveau2", Host.Scene);
        for (int i = 0; i < 250 && Host.Scene == "Niveau2"; i++) Frames(1);
        Input.SetAxis("Horizontal", 0);
        Frames(1);
        Assert.Equal("GG", Host.Scene);
        // A full run of 30 points stores its best time under scoreB, and the GG text shows it with
        // ' s !' appended.
        Assert.Equal(30, Variables.instance.lastScore);
        Assert.Equal(PlayerPrefs.GetString("scoreB"), Variables.instance.bestChrono);
        Assert.Equal(Variables.instance.bestChrono + " s !", Text("Chrono"));
        Assert.InRange(float.Parse(Variables.instance.bestChrono), 3f, 4f);
    }

    [Fact]
    public void GR_shows_its_decor_and_the_room_swaps_on_entry_and_exit()
    {
        Level("GR1", "GR", false);
        Assert.Null(Find("Decor"));
        Assert.NotNull(Find("DecorGR"));
        Assert.NotNull(Find("Exterieur"));
        // x = 8 lies inside the room and x = 20 past it; a single frame is enough to swap each
        // way.
        Player.transform.position = new Vector3(8, 0.5f, 0);
        Frames(1);
        Assert.NotNull(Find("Interieur"));
        Assert.Null(Find("Exterieur"));
        Player.transform.position = new Vector3(20, 0.5f, 0);
        Frames(1);
        Assert.Null(Find("Interieur"));
        Assert.NotNull(Find("Exterieur"));
    }

    [Fact]
    public void Coins_pendulum_and_platform_swing_and_the_bullet_flies_until_it_hits()
    {
        Level("Niveau1");
        GameObject coin = Find("Coin3"), pendulum = Find("Pendule"), platform = Find("Plateforme"), bullet = Find("Balle");
        // Extremes start at 0, so a side the object never reaches stays at 0 and fails its range
        // check.
        float coinMin = 0, coinMax = 0, swingMin = 0, swingMax = 0, bulletX = bullet.transform.position.x;
        Frames(3);
        Assert.True(bullet.transform.position.x < bulletX - 0.5f);
        for (int i = 0; i < 400; i++)
        {
            Frames(1);
            coinMin = System.Math.Min(coinMin, Angle(coin));
            coinMax = System.Math.Max(coinMax, Angle(coin));
            swingMin = System.Math.Min(swingMin, Angle(pendulum));
            swingMax = System.Math.Max(swingMax, Angle(pendulum));
            // The platform turns about its left end, one unit from its centre.
            Assert.Equal(1f, (platform.transform.position - new Vector3(4, 4, 0)).magnitude, 2);
        }
        Assert.InRange(coinMax, 14f, 15.01f);
        Assert.InRange(coinMin, -15.01f, -14f);
        Assert.InRange(swingMax, 44f, 46f);
        Assert.InRange(swingMin, -46f, -44f);
        Assert.Null(Find("Balle"));
    }
}
