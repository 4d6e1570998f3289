// Stand-in for the game's PHP server, which is not here: a small HttpListener on localhost that answers the forms
// that the scripts post (application/gs_2.php, gs_4.php, update_coin.php, update_match.php) from data.json,
// keeps what they change in memory, and prints each request with its answer.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class game_server
{
    public const int default_port = 8085;
    JsonNode data;
    HttpListener listener = new HttpListener();

    public static void Main(string[] args)
    {
        new game_server(default_port, args.Length > 0 ? args[0] : null);
        Console.WriteLine("game server on http://localhost:" + default_port + "/");
        Thread.Sleep(Timeout.Infinite);
    }

    public game_server(int port, string data_path)
    {
        data = JsonNode.Parse(File.ReadAllText(data_path ?? Path.Combine(AppContext.BaseDirectory, "data.json")));
        listener.Prefixes.Add("http://localhost:" + port + "/");
        listener.Start();
        new Thread(serve) { IsBackground = true }.Start();
    }

    void serve()
    {
        while (true)
        {
            HttpListenerContext context = listener.GetContext();
            string body = new StreamReader(context.Request.InputStream).ReadToEnd();
            Dictionary<string, string> form = body.Split('&', StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('='))
                .ToDictionary(pair => WebUtility.UrlDecode(pair[0]), pair => WebUtility.UrlDecode(pair.Length > 1 ? pair[1] : ""));
            string path = context.Request.Url.AbsolutePath;
            string reply;
            try
            {
                reply = answer(path, form);
                context.Response.StatusCode = reply == null ? 404 : 200;
            }
            catch (Exception)
            {
                reply = null;
                context.Response.StatusCode = 400;
            }
            Console.WriteLine(path + " " + body + " -> " + (reply ?? context.Response.StatusCode.ToString()));
            byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    JsonNode user(string key, string value)
    {
        return data["users"].AsArray().FirstOrDefault(u => (string)u[key] == value);
    }

    string answer(string path, Dictionary<string, string> form)
    {
        if (path == "/application/gs_2.php" || path == "/application/gs_4.php")
        {
            JsonArray games = user("id", form.GetValueOrDefault("user_id"))?[path.EndsWith("2.php") ? "games_2" : "games_4"].AsArray();
            if (games == null || games.Count == 0)
            {
                return "1*0";
            }
            return "1*" + string.Join("*", games.Select(g => g["win"] + "|" + g["date"] + "|" + g["prize"]));
        }
        if (path == "/application/update_coin.php")
        {
            JsonNode player = user("phone", form.GetValueOrDefault("phone"));
            if (player == null || (string)player["password"] != form.GetValueOrDefault("password"))
            {
                return "0:0";
            }
            player["bonus_coin"] = int.Parse(form["bonus_coin"]);
            player["special_coin"] = int.Parse(form["special_coin"]);
            return "1:1";
        }
        if (path == "/application/update_match.php")
        {
            JsonNode entry = user("id", form.GetValueOrDefault("user_id"))?["tournaments"].AsArray()
                .FirstOrDefault(t => (string)t["id"] == form.GetValueOrDefault("tournament_id"));
            if (entry == null)
            {
                return "1:0";
            }
            entry["match"] = int.Parse(form["match"]);
            entry["match_no"] = int.Parse(form["match_no"]);
            return "1:1";
        }
        return null;
    }
}
