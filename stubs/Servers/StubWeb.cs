// Stand-in for the network: routes each WWW request by host name to the in-process stand-in servers (nothing goes on the network).
using System;
using System.Collections.Generic;

public static class StubWeb
{
    public static string Answer(string url, UnityEngine.WWWForm form, out string error)
    {
        Uri uri;
        if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
        {
            error = "Cannot resolve destination host";
            return "";
        }
        int q = url.IndexOf('?');
        Dictionary<string, string> fields = ParseQuery(q < 0 ? "" : url.Substring(q + 1)) ?? new Dictionary<string, string>();
        // Query and form fields go into one map, a form value replacing a query value of the same
        // name, so a server here cannot tell the two apart as a real server can.
        if (form != null)
            foreach (KeyValuePair<string, string> field in form.fields)
                fields[field.Key] = field.Value;

        switch (uri.Host)
        {
            case AnalyticsServer.Host:
                return AnalyticsServer.Answer(uri.AbsolutePath, fields, out error);
            case ScoreServer.Host:
                return ScoreServer.Answer(uri.AbsolutePath, fields, out error);
            default:
                error = "Cannot resolve destination host";
                return "";
        }
    }

    // "a=1&b=two words" -> {a: "1", b: "two words"}; null when a part has no name.
    public static Dictionary<string, string> ParseQuery(string query)
    {
        Dictionary<string, string> result = new Dictionary<string, string>();
        foreach (string part in query.Split('&'))
        {
            if (part.Length == 0)
                continue;
            int eq = part.IndexOf('=');
            string name = eq < 0 ? part : part.Substring(0, eq);
            if (name.Length == 0)
                return null;
            result[Uri.UnescapeDataString(name)] = eq < 0 ? "" : Uri.UnescapeDataString(part.Substring(eq + 1));
        }
        return result;
    }
}
