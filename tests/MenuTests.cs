/*
 * Clicks through the intro, menu, world choice and options of the shared game and checks the saved
 * settings, panels, scene changes and music that result. Tests that need the home panel save a
 * name first and load Menu with clearPrefs false, since without a saved name the name panel shows
 * instead.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;
using static Host;

public class MenuTests
{
    [Fact]
    public void Intro_opens_the_menu_after_one_second()
    {
        Load("Intro");
        Frames(40);
        // Still on Intro after 40 frames but on Menu after 60, which brackets the one-second
        // delay.
        Assert.Equal("Intro", Scene);
        Frames(20);
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void Each_scene_plays_its_music_through_one_kept_AudioManager()
    {
        Load("Intro");
        AudioManager manager = AudioManager.instance;
        AudioSource music = manager.GetComponent<AudioSource>();
        Assert.Equal("intro", music.clip.name);
        Load("Menu");
        Assert.Same(manager, AudioManager.instance);
        // Counting root objects catches a second AudioManager that a reload might add; the kept
        // one must also switch its clip.
        Assert.Single(Engine.RootObjects().Where(g => g.GetComponent<AudioManager>() != null));
        Assert.True(music.isPlaying);
        Assert.Equal("menu", music.clip.name);
        Load("Monde");
        Assert.False(music.isPlaying);
        // Returning to Intro after Monde stopped the music must print no exception.
        Assert.DoesNotContain("Exception", Printed(() => Load("Intro")));
        Assert.Equal("intro", music.clip.name);
    }

    [Fact]
    public void Name_panel_shows_when_no_name_is_saved_and_refuses_an_empty_name()
    {
        Load("Menu");
        Assert.NotNull(Find("SaisieNom"));
        Assert.Null(Find("Accueil"));
        // An empty name is refused with a printed message, and the panel stays open.
        Assert.Contains("Le champ est vide", Printed(() => Click("Valider")));
        Assert.NotNull(Find("SaisieNom"));
        Find("NomJoueur").GetComponent<TMP_InputField>().text = "Alice";
        Click("Valider");
        Assert.Equal("Alice", PlayerPrefs.GetString("PlayerName"));
        Assert.Null(Find("SaisieNom"));
        Assert.Equal("Joueur : Alice", Text("Joueur"));
    }

    [Fact]
    public void A_saved_name_is_shown_on_the_home_panel()
    {
        PlayerPrefs.SetString("PlayerName", "Bob");
        Load("Menu", clearPrefs: false);
        Assert.Null(Find("SaisieNom"));
        Assert.Equal("Joueur : Bob", Text("Joueur"));
    }

    [Fact]
    public void Skin_choice_is_saved_and_framed()
    {
        PlayerPrefs.SetString("PlayerName", "Bob");
        Load("Menu", clearPrefs: false);
        Click("Skin2");
        // Choosing Skin2 saves 'toto2' and moves the frame from Cadre1 to Cadre2.
        Assert.Equal("toto2", PlayerPrefs.GetString("skinPlayer"));
        Assert.NotNull(Find("Cadre2"));
        Assert.Null(Find("Cadre1"));
    }

    [Fact]
    public void Mode_then_world_are_chosen_and_GR_sets_both()
    {
        PlayerPrefs.SetString("PlayerName", "Bob");
        Load("Menu", clearPrefs: false);
        Click("Difficile");
        Assert.Equal("Monde", Scene);
        Assert.False(Platformer.Variables.instance.easyMode);
        Click("Paris");
        Assert.Equal("Niveau1", Scene);
        Assert.Equal("Paris", Platformer.Variables.instance.Monde);

        // Easy mode is set first so the GR click is seen to force hard mode, not merely keep it
        // from the earlier choice.
        Platformer.Variables.instance.easyMode = true;
        Load("Monde");
        Click("GR");
        Assert.Equal("GR1", Scene);
        Assert.Equal("GR", Platformer.Variables.instance.Monde);
        Assert.False(Platformer.Variables.instance.easyMode);
    }

    [Fact]
    public void Options_panel_opens_sets_death_mode_and_closes()
    {
        PlayerPrefs.SetString("PlayerName", "Bob");
        Load("Menu", clearPrefs: false);
        Assert.Null(Find("PanneauOptions"));
        Click("Options");
        Click("ModeMort");
        Assert.Equal(1, PlayerPrefs.GetInt("deathMode"));
        Assert.NotNull(Find("MortActive"));
        Assert.Null(Find("MortDesactive"));
        Click("Fermer");
        Assert.Null(Find("PanneauOptions"));
    }

    [Fact]
    public void Reset_erases_saved_data_and_asks_for_a_name_again()
    {
        PlayerPrefs.SetString("PlayerName", "Bob");
        PlayerPrefs.SetString("scoreA", "1.00");
        Load("Menu", clearPrefs: false);
        Click("Options");
        Click("Reset");
        Assert.False(PlayerPrefs.HasKey("scoreA"));
        // Reset leaves a 'player name' value rather than removing the key, yet the name panel
        // still shows after the Menu reload.
        Assert.Equal("player name", PlayerPrefs.GetString("PlayerName"));
        Assert.Equal("Menu", Scene);
        Assert.NotNull(Find("SaisieNom"));
    }

    [Fact]
    public void Quitter_quits_the_application()
    {
        bool quit = false;
        System.Action onQuit = () => quit = true;
        PlayerPrefs.SetString("PlayerName", "Bob");
        Load("Menu", clearPrefs: false);
        // Unsubscribed right after the click so the handler does not stay attached to the shared
        // game.
        Application.quitting += onQuit;
        Click("Quitter");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }
}
