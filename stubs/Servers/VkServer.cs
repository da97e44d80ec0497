// Stand-in for the VK API and sign-in server: one user with three friends; each call is answered from the request and a small state.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using com.playGenesis.VkUnityPlugin.MiniJSON;

public static class VkServer
{
    public const long UserId = 100001;
    public const int TokenLifetime = 86400;

    private class User
    {
        public long id;
        public string first_name, last_name, photo_200;
    }

    private static readonly List<User> users = new List<User>
    {
        new User { id = UserId, first_name = "Иван", last_name = "Петров", photo_200 = "https://photos.vk.example/100001_200.jpg" },
        new User { id = 100002, first_name = "Мария", last_name = "Смирнова", photo_200 = "https://photos.vk.example/100002_200.jpg" },
        new User { id = 100003, first_name = "Алексей", last_name = "Козлов", photo_200 = "https://photos.vk.example/100003_200.jpg" },
        new User { id = 100004, first_name = "Ольга", last_name = "Новикова", photo_200 = "https://photos.vk.example/100004_200.jpg" },
    };
    private static readonly long[] friendIds = { 100002, 100003, 100004 };
    private static readonly string[] methods = { "execute", "users.get", "friends.get", "storage.get", "storage.set", "groups.join", "apps.sendRequest" };

    // The user's storage (key -> value), the groups joined, and the parameters of each apps.sendRequest.
    public static readonly Dictionary<string, string> storage = new Dictionary<string, string>();
    public static readonly HashSet<long> groups = new HashSet<long>();
    public static readonly List<Dictionary<string, string>> sentRequests = new List<Dictionary<string, string>>();

    private class VkFault : Exception
    {
        public readonly int code;
        public VkFault(int code, string message) : base(message) { this.code = code; }
    }

    public static void Reset()
    {
        storage.Clear();
        groups.Clear();
        sentRequests.Clear();
    }

    // Signs the stand-in user in: the access token, the user's id and the token's lifetime in seconds.
    public static string SignIn(out string userId, out int expiresIn)
    {
        userId = UserId.ToString();
        expiresIn = TokenLifetime;
        return TokenFor(UserId);
    }

    private static string TokenFor(long id)
    {
        return "vk-stand-in-token-" + id;
    }

    // url is "method?param=value&..."; the answer is VK's JSON: {"response": ...} or {"error": {...}}.
    public static string Answer(string url, string accessToken)
    {
        try
        {
            if (string.IsNullOrEmpty(url))
                throw new VkFault(8, "Invalid request: no method given");
            int q = url.IndexOf('?');
            string method = q < 0 ? url : url.Substring(0, q);
            Dictionary<string, string> p = StubWeb.ParseQuery(q < 0 ? "" : url.Substring(q + 1));
            if (p == null)
                throw new VkFault(8, "Invalid request: malformed parameters");
            if (Array.IndexOf(methods, method) < 0)
                throw new VkFault(3, "Unknown method passed");
            // Only the token SignIn hands out passes here, whereas VK accepts any valid token it
            // has issued for the app.
            if (accessToken != TokenFor(UserId))
                throw new VkFault(5, "User authorization failed: no access_token passed.");
            return Json.Serialize(new Dictionary<string, object> { { "response", Run(method, p) } });
        }
        catch (VkFault f)
        {
            Dictionary<string, object> error = new Dictionary<string, object> { { "error_code", f.code }, { "error_msg", f.Message } };
            return Json.Serialize(new Dictionary<string, object> { { "error", error } });
        }
    }

    private static object Run(string method, Dictionary<string, string> p)
    {
        switch (method)
        {
            case "execute":
                return Execute(Required(p, "code"));
            case "users.get":
                List<object> found = new List<object>();
                string ids = p.ContainsKey("user_ids") ? p["user_ids"] : UserId.ToString();
                // Each id must be a positive number, or the call fails with error 100; VK's
                // users.get also accepts screen names in user_ids.
                foreach (string id in ids.Split(','))
                    found.Add(UserObject(FindUser(ParseId(id.Trim(), "user_ids")), Get(p, "fields")));
                return found;
            case "friends.get":
                // Asking for any other user's friends is always refused here with error 15; VK
                // lists them unless that user has hidden them.
                if (p.ContainsKey("user_id") && ParseId(p["user_id"], "user_id") != UserId)
                    throw new VkFault(15, "Access denied: this user's friends are private");
                List<object> items = new List<object>();
                foreach (long id in friendIds)
                    items.Add(p.ContainsKey("fields") ? (object)UserObject(FindUser(id), p["fields"]) : id);
                return new Dictionary<string, object> { { "count", items.Count }, { "items", items } };
            case "storage.get":
                string key = StorageKey(p);
                return storage.ContainsKey(key) ? storage[key] : "";
            case "storage.set":
                string setKey = StorageKey(p);
                string value = Get(p, "value");
                if (value == "")
                    storage.Remove(setKey);
                else
                    storage[setKey] = value;
                return 1;
            case "groups.join":
                long group = ParseId(Required(p, "group_id"), "group_id");
                groups.Add(group);
                return 1;
            default: // apps.sendRequest
                long to = ParseId(Required(p, "user_id"), "user_id");
                if (Array.IndexOf(friendIds, to) < 0)
                    throw new VkFault(100, "One of the parameters specified was missing or invalid: user_id is not a friend");
                string type = Get(p, "type");
                if (type != "" && type != "invite" && type != "request")
                    throw Invalid("type");
                sentRequests.Add(p);
                return sentRequests.Count;
        }
    }

    // The subset of VKScript the project's script uses: "var x = API.method({json})[i];" statements and
    // "return {"name": x, ...};" (statements split on ';', object members on ',').
    private static object Execute(string code)
    {
        Dictionary<string, object> vars = new Dictionary<string, object>();
        foreach (string part in code.Split(';'))
        {
            string statement = part.Trim();
            if (statement == "")
                continue;
            Match m = Regex.Match(statement, @"^var\s+(\w+)\s*=\s*(.+)$", RegexOptions.Singleline);
            if (m.Success)
            {
                vars[m.Groups[1].Value] = Evaluate(m.Groups[2].Value.Trim(), vars);
                continue;
            }
            m = Regex.Match(statement, @"^return\s+(.+)$", RegexOptions.Singleline);
            if (m.Success)
                return Evaluate(m.Groups[1].Value.Trim(), vars);
            throw new VkFault(12, "Unable to compile code: " + statement);
        }
        return null;
    }

    private static object Evaluate(string expression, Dictionary<string, object> vars)
    {
        Match m = Regex.Match(expression, @"^API\.(\w+\.\w+)\(\s*(\{.*\})?\s*\)(?:\[(\d+)\])?$", RegexOptions.Singleline);
        if (m.Success)
        {
            string method = m.Groups[1].Value;
            if (method == "execute" || Array.IndexOf(methods, method) < 0)
                throw new VkFault(3, "Unknown method passed: " + method);
            Dictionary<string, string> p = new Dictionary<string, string>();
            if (m.Groups[2].Success)
            {
                Dictionary<string, object> args = Json.Deserialize(m.Groups[2].Value) as Dictionary<string, object>;
                if (args == null)
                    throw new VkFault(12, "Unable to compile code: " + expression);
                foreach (KeyValuePair<string, object> arg in args)
                    p[arg.Key] = Convert.ToString(arg.Value, CultureInfo.InvariantCulture);
            }
            object result = Run(method, p);
            if (m.Groups[3].Success)
            {
                List<object> list = result as List<object>;
                int index = int.Parse(m.Groups[3].Value);
                result = list != null && index < list.Count ? list[index] : null;
            }
            return result;
        }
        m = Regex.Match(expression, @"^\{(.*)\}$", RegexOptions.Singleline);
        if (m.Success)
        {
            Dictionary<string, object> obj = new Dictionary<string, object>();
            if (m.Groups[1].Value.Trim() == "")
                return obj;
            // A member whose value holds a comma, such as an API call with two arguments, is cut
            // at that comma and fails with error 12; VK parses such a member whole.
            foreach (string member in m.Groups[1].Value.Split(','))
            {
                Match mm = Regex.Match(member.Trim(), "^\"?(\\w+)\"?\\s*:\\s*(.+)$", RegexOptions.Singleline);
                if (!mm.Success)
                    throw new VkFault(12, "Unable to compile code: " + member);
                obj[mm.Groups[1].Value] = Evaluate(mm.Groups[2].Value.Trim(), vars);
            }
            return obj;
        }
        if (vars.ContainsKey(expression))
            return vars[expression];
        throw new VkFault(12, "Unable to compile code: " + expression);
    }

    private static Dictionary<string, object> UserObject(User user, string fields)
    {
        Dictionary<string, object> obj = new Dictionary<string, object>
        {
            { "id", user.id }, { "first_name", user.first_name }, { "last_name", user.last_name }
        };
        // Of the requested fields only photo_200 is added, and the rest are dropped without error;
        // VK adds each field it knows, such as sex or city.
        foreach (string field in fields.Split(','))
            if (field.Trim() == "photo_200")
                obj["photo_200"] = user.photo_200;
        return obj;
    }

    private static User FindUser(long id)
    {
        User user = users.Find(u => u.id == id);
        if (user == null)
            throw new VkFault(113, "Invalid user id");
        return user;
    }

    private static string StorageKey(Dictionary<string, string> p)
    {
        string key = Required(p, "key");
        if (!Regex.IsMatch(key, "^[a-zA-Z0-9_-]{1,100}$"))
            throw Invalid("key");
        return key;
    }

    private static long ParseId(string text, string name)
    {
        long id;
        if (!long.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out id) || id <= 0)
            throw Invalid(name);
        return id;
    }

    private static string Get(Dictionary<string, string> p, string name)
    {
        return p.ContainsKey(name) ? p[name] : "";
    }

    private static string Required(Dictionary<string, string> p, string name)
    {
        if (Get(p, name) == "")
            throw Invalid(name);
        return p[name];
    }

    private static VkFault Invalid(string name)
    {
        return new VkFault(100, "One of the parameters specified was missing or invalid: " + name);
    }
}
