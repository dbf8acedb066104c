/*
 * Fetches score lists for four categories (D, H, L, GR) from a web API and fills two UI panels per
 * category: a top-ten list with scores and a single top-one row that shows only the name. Start
 * launches one coroutine per category, so the four requests run concurrently and may finish in any
 * order. Each coroutine wraps the returned JSON array in an object so JsonUtility can parse it,
 * then passes the same list to ShowTop twice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class LeaderboardDisplayFromAPI : MonoBehaviour
{
    [System.Serializable]
    public class ScoreEntry
    {
        public string name;
        public float score;
    }

    [System.Serializable]
    public class ScoreList
    {
        public List<ScoreEntry> scores;
    }

    [Header("API URL")]
    public string baseApiUrl = "https://scores-api.example/getScores";

    [Header("Panel D")]
    public Transform contentD;
    public Transform contentD_Top1;

    [Header("Panel H")]
    public Transform contentH;
    public Transform contentH_Top1;

    [Header("Panel L")]
    public Transform contentL;
    public Transform contentL_Top1;

    [Header("Panel GR")]
    public Transform contentGR;
    public Transform contentGR_Top1;

    public GameObject rowPrefab;

    void Start()
    {
        StartCoroutine(LoadScores("D", contentD, contentD_Top1));
        StartCoroutine(LoadScores("H", contentH, contentH_Top1));
        StartCoroutine(LoadScores("L", contentL, contentL_Top1));
        StartCoroutine(LoadScores("GR", contentGR, contentGR_Top1));
    }

    IEnumerator LoadScores(string type, Transform contentAll, Transform contentTop1)
    {
        string url = $"{baseApiUrl}?type={type}";
        using UnityWebRequest req = UnityWebRequest.Get(url);
        yield return req.SendWebRequest();

        if (req.result != UnityWebRequest.Result.Success)
        {
            print($"Erreur chargement {type} : {req.error}");
            yield break;
        }

        // JsonUtility cannot parse a bare top-level array, so a response such as
        // [{"name":"A","score":12.5}] becomes {"scores":[...]} to match ScoreList.
        string fixedJson = "{\"scores\":" + req.downloadHandler.text + "}";
        ScoreList scoreList = JsonUtility.FromJson<ScoreList>(fixedJson);

        ShowTop(contentAll, scoreList.scores, type, 10, true, false);
        ShowTop(contentTop1, scoreList.scores, type + "_Top1", 1, false, true);
    }

    void ShowTop(Transform content, List<ScoreEntry> list, string label, int count, bool showScore = true,
        bool useTop1NameField = false)
    {
        // Clears rows left by any earlier fill before adding new ones.
        foreach (Transform child in content)
            Destroy(child.gameObject);

        // Ascending order puts the lowest score first; Take returns fewer rows when the list is
        // shorter than count.
        var top = list.OrderBy(v => v.score).Take(count);
        foreach (var entry in top)
        {
            GameObject row = Instantiate(rowPrefab, content);
            Text playerName = row.transform.Find("PlayerNameText")?.GetComponent<Text>();
            Text scoreText = row.transform.Find("ScoreText")?.GetComponent<Text>();
            // Each child lookup is optional, and a missing child just leaves that field unset.
            Text top1NameText = row.transform.Find("Top1NameText")?.GetComponent<Text>(); // optionnel

            // Affectation intelligente
            if (useTop1NameField && top1NameText != null)
            {
                top1NameText.text = entry.name;
                if (playerName != null) playerName.text = ""; // On vide le champ classique
            }
            else
            {
                if (playerName != null) playerName.text = entry.name;
                if (top1NameText != null) top1NameText.text = "";
            }

            // Scores show at most two decimals, so 12.5 stays "12.5" and 3.14159 becomes "3.14";
            // the top-one row leaves the score blank.
            if (scoreText != null)
                scoreText.text = showScore ? entry.score.ToString("0.##") : "";
        }

        // The reported count is min(count, list size), which matches the number of rows Take
        // produced.
        Debug.Log($" Tableau {label} affiché avec {Mathf.Min(count, list.Count)} joueur(s).");
    }
}
