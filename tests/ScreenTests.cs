/*
 * Checks what the end of a run stores and shows: the best-time key per world, mode and points, the
 * Scores screen, the times sent to the scores server from GG, the leaderboard built from that
 * server, error reporting when the server is unreachable, and the video screen. One server serves
 * every test, so scores posted in one test stay visible in the others.
 */
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using Platformer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Host;

public class ScreenTests
{
    static readonly HttpClient Client = new HttpClient();
    /// <summary>
    /// Twelve keys cover three worlds, two modes and 29 or 30 points, plus GR; every one is checked
    /// so that only the expected key exists.
    /// </summary>
    static readonly string[] Keys = { "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "GR" };

    /// <summary>Finishes the last level in the given world and mode, with these points and this time.</summary>
    static void Finish(string world, bool easy, int points, float seconds)
    {
        Frames(1);
        Variables.instance.Monde = world;
        Variables.instance.easyMode = easy;
        // Prefs are kept so a test can preset best times; points and time are then forced onto the
        // loaded level.
        Load("Niveau2", clearPrefs: false);
        Variables.instance.totalPoint = points;
        GameManager.instance.elapsedTime = seconds;
        // x = 17 puts the player at the level's exit, so two frames are enough to reach GG.
        Find("Player").transform.position = new Vector3(17, 0.5f, 0);
        Frames(2);
        Assert.Equal("GG", Scene);
    }

    static JsonElement[] Scores(string type) =>
        JsonDocument.Parse(Client.GetStringAsync($"{Url}/getScores?type={type}").Result).RootElement.EnumerateArray().ToArray();

    /// <summary>
    /// Posts D as given and H, L and GR as 9999, formatted with the invariant culture so 0.05 is
    /// never written as 0,05 in the JSON.
    /// </summary>
    static void Send(string name, double d) => Client.PostAsync(Url + "/sendScore", new StringContent(
        $"{{\"id\":\"{name}\",\"name\":\"{name}\",\"D\":{d.ToString(System.Globalization.CultureInfo.InvariantCulture)},\"H\":9999,\"L\":9999,\"GR\":9999}}",
        Encoding.UTF8, "application/json")).Result.EnsureSuccessStatusCode();

    static Transform[] Rows(Transform content) => content.Cast<Transform>().ToArray();

    /// <summary>
    /// Rows go world by world, easy then hard, 29 then 30 points, giving A to L in order; GR stores
    /// a time only with 90 points in hard mode.
    /// </summary>
    [Theory]
    [InlineData("Carteret", true, 29, "A")]
    [InlineData("Carteret", true, 30, "B")]
    [InlineData("Carteret", false, 29, "C")]
    [InlineData("Carteret", false, 30, "D")]
    [InlineData("Menton", true, 29, "E")]
    [InlineData("Menton", true, 30, "F")]
    [InlineData("Menton", false, 29, "G")]
    [InlineData("Menton", false, 30, "H")]
    [InlineData("Paris", true, 29, "I")]
    [InlineData("Paris", true, 30, "J")]
    [InlineData("Paris", false, 29, "K")]
    [InlineData("Paris", false, 30, "L")]
    [InlineData("GR", false, 90, "GR")]
    [InlineData("GR", false, 89, null)]
    [InlineData("GR", true, 90, null)]
    public void Best_time_key_follows_world_mode_and_full_collection(string world, bool easy, int points, string key)
    {
        // Finish keeps prefs, so each case clears them itself.
        PlayerPrefs.DeleteAll();
        Finish(world, easy, points, 12.34f);
        foreach (string k in Keys)
            Assert.Equal(k == key, PlayerPrefs.HasKey("score" + k));
        if (key != null) Assert.Equal(Variables.instance.bestChrono, PlayerPrefs.GetString("score" + key));
    }

    [Fact]
    public void A_better_time_replaces_the_best_and_a_worse_one_does_not()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("scoreB", (20f).ToString("F2"));
        // A 12 s run beats the preset 20.00 and replaces it; a later 15 s run leaves it unchanged.
        Finish("Carteret", true, 30, 12f);
        string better = PlayerPrefs.GetString("scoreB");
        Assert.Equal(Variables.instance.bestChrono, better);
        Assert.True(float.Parse(better) < 20f);
        Finish("Carteret", true, 30, 15f);
        Assert.Equal(better, PlayerPrefs.GetString("scoreB"));
    }

    [Fact]
    public void Scores_screen_shows_each_stored_best_time()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("scoreA", "41.50");
        PlayerPrefs.SetString("scoreGR", "120.25");
        Load("Scores", clearPrefs: false);
        Assert.Equal("41.50", Text("ScoreA"));
        Assert.Equal("120.25", Text("ScoreGR"));
        // A missing key shows 'Pas de score'.
        Assert.Equal("Pas de score", Text("ScoreB"));
    }

    [Fact]
    public void GG_sends_the_stored_times_reading_commas_and_defaulting_bad_or_missing_ones()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetString("PlayerName", "Sender");
        PlayerPrefs.SetString("scoreD", "12,5");
        PlayerPrefs.SetString("scoreH", "abc");
        PlayerPrefs.SetString("scoreGR", "80.25");
        string printed = Printed(() =>
        {
            Load("GG", clearPrefs: false);
            // Polls the server until the post from the GG scene has arrived, since the web reply
            // takes several frames.
            Until(() => Scores("D").Any(s => s.GetProperty("name").GetString() == "Sender"));
        });
        Assert.Contains("La valeur de scoreH est invalide : abc", printed);
        double Sent(string type) => Scores(type).Single(s => s.GetProperty("name").GetString() == "Sender").GetProperty("score").GetDouble();
        // '12,5' is read as 12.5, while the invalid 'abc' and the missing scoreL are both sent as
        // 9999.
        Assert.Equal(12.5, Sent("D"));
        Assert.Equal(9999, Sent("H"));
        Assert.Equal(9999, Sent("L"));
        Assert.Equal(80.25, Sent("GR"));
    }

    [Fact]
    public void Leaderboard_lists_the_ten_best_in_order_and_names_the_first()
    {
        // Twelve scores from 0.01 to 0.12 in shuffled order; the list must keep the ten lowest in
        // ascending order, and 0.10 shows as '0.1'.
        foreach (int i in new[] { 7, 3, 12, 1, 9, 5, 11, 2, 8, 4, 10, 6 }) Send("Rang" + i, i / 100.0);
        Load("Classement");
        Transform list = Find("ListeD").transform, top = Find("Top1D").transform;
        Until(() => Rows(list).Length == 10 && Rows(top).Length == 1);
        string Row(Transform row, string part) => row.Find(part).GetComponent<Text>().text;
        Transform[] rows = Rows(list);
        Assert.Equal(Enumerable.Range(1, 10).Select(i => "Rang" + i), rows.Select(r => Row(r, "PlayerNameText")));
        Assert.Equal("0.01", Row(rows[0], "ScoreText"));
        Assert.Equal("0.1", Row(rows[9], "ScoreText"));
        Transform best = Rows(top)[0];
        Assert.Equal("Rang1", Row(best, "Top1NameText"));
        // The top row names the first player only through Top1NameText, leaving its other texts
        // blank.
        Assert.Equal("", Row(best, "PlayerNameText"));
        Assert.Equal("", Row(best, "ScoreText"));
    }

    [Fact]
    public void An_unreachable_API_is_reported_by_the_leaderboard_and_the_sender()
    {
        var gone = new ScoresApi.ScoresServer();
        // Starting and then stopping a server yields an address with nothing listening; Until(()
        // => false) runs all 500 frames so the failures can arrive, and finally restores the live
        // address for later tests.
        string dead = gone.Start();
        gone.Stop();
        Register(dead);
        try
        {
            string board = Printed(() => { Load("Classement"); Until(() => false); });
            Assert.Contains("Erreur chargement D", board);
            Assert.Contains("Erreur chargement GR", board);
            Assert.Empty(Rows(Find("ListeD").transform));
            string sent = Printed(() => { Load("GG"); Until(() => false); });
            Assert.Contains("Erreur lors de l'envoi", sent);
        }
        finally { Register(Url); }
    }

    [Fact]
    public void Video_screen_takes_the_video_size_and_ratio()
    {
        Load("Video");
        RawImage screen = Find("Ecran").GetComponent<RawImage>();
        Until(() => screen.texture != null);
        Assert.Equal(640, screen.texture.width);
        Assert.Equal(360, screen.texture.height);
        Assert.Equal(640f / 360f, screen.GetComponent<AspectRatioFitter>().aspectRatio, 3);
    }
}
