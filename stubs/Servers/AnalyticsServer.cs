// Stand-in for the Google Analytics collector (www.google-analytics.com): keeps and prints each hit sent to /collect, answers every path with an empty 200.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class AnalyticsServer
{
    public const string Host = "www.google-analytics.com";

    // The fields every hit carries; left out of the printed line.
    private static readonly HashSet<string> defaultFields = new HashSet<string> { "v", "tid", "cid", "an", "av", "sr", "vp", "ul" };

    // Each hit's fields, in order of arrival.
    public static readonly List<Dictionary<string, string>> hits = new List<Dictionary<string, string>>();

    public static string Answer(string path, Dictionary<string, string> fields, out string error)
    {
        error = null;
        if (path == "/collect")
        {
            hits.Add(fields);
            StringBuilder line = new StringBuilder("analytics:");
            foreach (KeyValuePair<string, string> field in fields)
                if (!defaultFields.Contains(field.Key))
                    line.Append(' ').Append(field.Key).Append('=').Append(field.Value);
            Debug.Log(line.ToString());
        }
        return "";
    }

    public static void Reset()
    {
        hits.Clear();
    }
}
