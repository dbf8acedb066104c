/*
 * Posts the player's saved scores for four categories to a web API once, when the object starts.
 * Awake makes sure a persistent random player ID exists before Start reads it. Start then collects
 * the name and the four scores from PlayerPrefs, and a coroutine sends them as JSON. Scores are
 * stored as strings and parsed into doubles, and any missing or unreadable value becomes 9999.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System;
using System.Globalization;

public class WebGLScoreSender : MonoBehaviour
{
    [Header("URL de l'API Cloud Function")]
    public string apiUrl = "https://scores-api.example/sendScore";

    [Serializable]
    public class ScoreData
    {
        public string id;
        public string name;
        public double D;
        public double H;
        public double L;
        public double GR;
    }

    void Awake()
    {
        // Générer un ID unique une seule fois (persistant)
        if (!PlayerPrefs.HasKey("PlayerID"))
        {
            // A GUID gives this install its own ID, which persists until PlayerPrefs are cleared.
            string generatedID = Guid.NewGuid().ToString();
            PlayerPrefs.SetString("PlayerID", generatedID);
            PlayerPrefs.Save();
        }
    }

    void Start()
    {
        string playerId = PlayerPrefs.GetString("PlayerID");
        // Uses the same "Inconnu" fallback as the name display when no name has been saved.
        string playerName = PlayerPrefs.GetString("PlayerName", "Inconnu");

        // Convertir les scores en double (avec sécurité)
        double scoreD = GetScoreOrDefault("scoreD");
        double scoreH = GetScoreOrDefault("scoreH");
        double scoreL = GetScoreOrDefault("scoreL");
        double scoreGR = GetScoreOrDefault("scoreGR");

        print("ID : " + playerId);
        print("Nom : " + playerName);
        print($"D: {scoreD}, H: {scoreH}, L: {scoreL}, GR: {scoreGR}");

        // Appeler la coroutine pour envoyer le score
        StartCoroutine(SendScore(playerId, playerName, scoreD, scoreH, scoreL, scoreGR));
    }

    double GetScoreOrDefault(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // The invariant parse accepts "12.5"; a comma form such as "12,5" fails it and is
            // retried below as "12.5".
            string scoreStr = PlayerPrefs.GetString(key);

            // Essayer de convertir avec InvariantCulture (point comme séparateur)
            if (double.TryParse(scoreStr, NumberStyles.Float, CultureInfo.InvariantCulture, out double score))
            {
                return score;
            }
            else
            {
                // Si la conversion échoue, on tente en remplaçant la virgule par un point
                if (double.TryParse(scoreStr.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out score))
                {
                    return score;
                }
                else
                {
                    print("La valeur de " + key + " est invalide : " + scoreStr);
                }
            }
        }
        // A missing key, or a value that fails both parses, returns 9999.
        return 9999;
    }

    private IEnumerator SendScore(string playerId, string name, double D, double H, double L, double GR)
    {
        // Créer l'objet JSON
        ScoreData scoreData = new ScoreData
        {
            id = playerId,
            name = name,
            D = D,
            H = H,
            L = L,
            GR = GR
        };
        // JsonUtility writes the public fields, so the keys are id, name, D, H, L and GR.
        string json = JsonUtility.ToJson(scoreData);

        print("JSON envoyé : " + json);

        using UnityWebRequest request = new UnityWebRequest(apiUrl, "POST");
        // The body is sent as raw UTF-8 bytes, and the JSON content type header tells the server
        // how to read it.
        byte[] jsonToSend = System.Text.Encoding.UTF8.GetBytes(json);
        request.uploadHandler = new UploadHandlerRaw(jsonToSend);
        // A download buffer is needed so the error body can be logged on failure.
        request.downloadHandler = new DownloadHandlerBuffer();
        request.SetRequestHeader("Content-Type", "application/json");

        yield return request.SendWebRequest();
        if (request.result == UnityWebRequest.Result.Success)
        {
            Debug.Log("Score envoyé avec succès !");
        }
        else
        {
            // Failures are only logged; the send is not retried.
            print($"Erreur lors de l'envoi : {request.responseCode} - {request.downloadHandler.text}");
        }
    }
}
