// Stand-in for the game's score server (api.game.example, /and/api.php): keeps each viewer's score, answers put and get.
using System.Collections.Generic;
using UnityEngine;
using com.playGenesis.VkUnityPlugin.MiniJSON;

public static class ScoreServer
{
    public const string Host = "api.game.example";

    // viewer_id -> score.
    public static readonly Dictionary<string, int> scores = new Dictionary<string, int>();

    public static string Answer(string path, Dictionary<string, string> fields, out string error)
    {
        error = null;
        if (path != "/and/api.php")
        {
            error = "404 Not Found";
            return "";
        }
        string method, viewer, scoreText;
        fields.TryGetValue("method", out method);
        fields.TryGetValue("viewer_id", out viewer);
        fields.TryGetValue("score", out scoreText);
        int score;
        if (method == "put" && !string.IsNullOrEmpty(viewer) && int.TryParse(scoreText, out score))
        {
            scores[viewer] = score;
            Debug.Log("score server: viewer " + viewer + " score " + score);
            return Json.Serialize(new Dictionary<string, object> { { "response", 1 } });
        }
        if (method == "get" && !string.IsNullOrEmpty(viewer))
        {
            string stored = scores.ContainsKey(viewer) ? scores[viewer].ToString() : "0";
            Dictionary<string, object> row = new Dictionary<string, object> { { "score", stored } };
            return Json.Serialize(new Dictionary<string, object> { { "response", new List<object> { row } } });
        }
        error = "400 Bad Request";
        return "";
    }

    public static void Reset()
    {
        scores.Clear();
    }
}
