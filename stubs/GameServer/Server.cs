// Stand-in for the game's web server: an HTTP listener on 127.0.0.1 that answers each page the game calls in the
// reply format NL.Web.NWResult reads, keeps what it is sent (Store) and serves its lists and files from Data/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class Server : IDisposable
    {
        public const int DefaultPort = 8642;

        readonly HttpListener m_Listener;
        readonly object m_Lock = new object();
        Store m_Store = new Store(null);
        string m_Assets;

        /// <summary>The server's base address, e.g. http://127.0.0.1:8642 (no trailing slash).</summary>
        public string Base { get; private set; }
        /// <summary>The folder of its lists and pages (Data/ of the project, copied beside the assembly).</summary>
        public string DataFolder { get; private set; }

        Server(HttpListener listener, int port)
        {
            m_Listener = listener;
            Base = "http://127.0.0.1:" + port;
            DataFolder = Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "GameServer");
            Task.Run(Accept);
        }

        /// <summary>Starts listening on 127.0.0.1:port, or on a free port when that one is taken.</summary>
        public static Server Start(int port)
        {
            try { return Listen(port); }
            catch (HttpListenerException) { }
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return Listen(free);
        }

        static Server Listen(int port)
        {
            HttpListener l = new HttpListener();
            l.Prefixes.Add("http://127.0.0.1:" + port + "/");
            l.Start();
            return new Server(l, port);
        }

        /// <summary>Keeps what it is sent in storeFolder (reloading what is there); level files come from assetsFolder.</summary>
        public void Open(string storeFolder, string assetsFolder)
        {
            lock (m_Lock)
            {
                m_Store = new Store(storeFolder);
                m_Assets = assetsFolder;
            }
        }

        public void Dispose() { m_Listener.Close(); }

        async Task Accept()
        {
            while (m_Listener.IsListening)
            {
                HttpListenerContext c;
                try { c = await m_Listener.GetContextAsync().ConfigureAwait(false); }
                catch (Exception) { return; }
                _ = Task.Run(() => Handle(c));
            }
        }

        void Handle(HttpListenerContext c)
        {
            try
            {
                string path = Uri.UnescapeDataString(c.Request.Url.AbsolutePath).Trim('/');
                Dictionary<string, string> form = Fields(c.Request.Url.Query.TrimStart('?'));
                if (c.Request.HasEntityBody)
                    using (StreamReader r = new StreamReader(c.Request.InputStream, Encoding.UTF8))
                        foreach (KeyValuePair<string, string> kv in Fields(r.ReadToEnd())) form[kv.Key] = kv.Value;
                string reply;
                lock (m_Lock) reply = Page(path, form);
                byte[] body = reply != null ? Encoding.UTF8.GetBytes(reply) : File(path);
                if (body == null) c.Response.StatusCode = 404;
                c.Response.ContentType = path.EndsWith(".html", StringComparison.OrdinalIgnoreCase) ? "text/html; charset=utf-8" : "text/plain; charset=utf-8";
                body = body ?? Encoding.UTF8.GetBytes("Not found: /" + path);
                c.Response.ContentLength64 = body.Length;
                c.Response.OutputStream.Write(body, 0, body.Length);
            }
            catch (Exception e) { try { c.Response.StatusCode = 500; } catch (Exception) { } Console.Error.WriteLine("GameServer: " + e.Message); }
            finally { try { c.Response.Close(); } catch (Exception) { } }
        }

        // Form fields (application/x-www-form-urlencoded) or a query string.
        static Dictionary<string, string> Fields(string text)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string pair in text.Split('&'))
            {
                if (pair.Length == 0) continue;
                int e = pair.IndexOf('=');
                string k = e < 0 ? pair : pair.Substring(0, e), v = e < 0 ? "" : pair.Substring(e + 1);
                d[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
            }
            return d;
        }

        // ---- the pages: reply = Error line, Result line, Log line, then the ResultText ----
        static string Ok(string text) { return "0\nOK\n\n" + text; }
        static string Fail(int error, string log) { return error + "\nERR\n" + log + "\n"; }
        static string Get(Dictionary<string, string> f, string key) { string v; return f.TryGetValue(key, out v) ? v : ""; }

        /// <summary>The reply to page path with the sent fields; null when path is no page.</summary>
        string Page(string path, Dictionary<string, string> f)
        {
            string account = Get(f, "_account"), nicky = Get(f, "_nicky");
            switch (path)
            {
                case "Commit":
                    {
                        int score;
                        if (Get(f, "_game") == "" || Get(f, "_name") == "") return Fail(1, "Missing _game or _name");
                        if (!int.TryParse(Get(f, "_score"), NumberStyles.Integer, CultureInfo.InvariantCulture, out score)) return Fail(1, "Bad _score");
                        m_Store.Commit(account, nicky, Get(f, "_game"), Get(f, "_name"), score, Get(f, "_sum") == "1");
                        return Ok(UserRow(Get(f, "_game"), Get(f, "_name"), account));
                    }
                case "LevelProgress":
                    {
                        int level;
                        if (!int.TryParse(Get(f, "_progress"), NumberStyles.Integer, CultureInfo.InvariantCulture, out level)) return Fail(1, "Bad _progress");
                        m_Store.Progress(account, nicky, level, Number(Get(f, "_star")), Number(Get(f, "_score")), Get(f, "_killed"));
                        return Ok("");
                    }
                case "Shop":
                    return Ok(List("Shop.txt"));
                case "Actives":
                    return Ok(List("Actives.txt"));
                case "Active":
                    {
                        Dictionary<string, string> mode = Table(List("Actives.txt")).FirstOrDefault(r => Get(r, "id") == Get(f, "_id"));
                        if (mode == null) return Fail(1, "No such mode: " + Get(f, "_id"));
                        return Ok(string.Join("\n", mode.Select(kv => kv.Key + "=" + kv.Value)));
                    }
                case "BoardRequest":
                    {
                        string[] lines = List("Board.txt").Split('\n');
                        int last = Number(Get(f, "_num"));
                        return Ok(lines[0] + "\n" + string.Join("\n", lines.Skip(1).Where(l => l.Trim().Length > 0 && Number(l.Split('\t')[0]) > last)));
                    }
                case "BoardList":
                    {
                        StringBuilder b = new StringBuilder("nicky\taccount\tscore");
                        foreach (Store.Score s in Board(Get(f, "_game"), Get(f, "_name")).Take(100))
                            b.Append('\n').Append(s.Nicky).Append('\t').Append(s.Account).Append('\t').Append(s.Value);
                        return Ok(b.ToString());
                    }
                case "BoardUser":
                    return Ok(UserRow(Get(f, "_game"), Get(f, "_name"), account));
                case "PayRequest":
                    if (Get(f, "_name") == "" || Get(f, "_goods") == "") return Fail(1, "Missing _name or _goods");
                    return Ok(m_Store.Order(account, Get(f, "_server"), Get(f, "_name"), Get(f, "_count"), Get(f, "_currence"), Get(f, "_goods"), Get(f, "_desc")));
                case "PayCheck":
                    {
                        // No payment provider stands behind this server: an order is never paid (state 0).
                        Store.PayOrder o = m_Store.FindOrder(Get(f, "_order"));
                        if (o == null) return Fail(1, "Order not found: " + Get(f, "_order"));
                        return Ok("state=" + o.State + "\ngoods=" + o.Goods);
                    }
                case "PayFinish":
                    {
                        Store.PayOrder o = m_Store.FindOrder(Get(f, "_order"));
                        if (o == null) return Fail(1, "Order not found: " + Get(f, "_order"));
                        if (o.State != 1) return Fail(2, "Order not paid: " + o.Id);
                        return Ok("");
                    }
            }
            return null;
        }

        static int Number(string s) { int n; return int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0; }

        // A board: the players' scores listed in Scores.txt and those committed, best first.
        List<Store.Score> Board(string game, string name)
        {
            List<Store.Score> all = new List<Store.Score>();
            foreach (Dictionary<string, string> r in Table(List("Scores.txt")))
                if (Get(r, "game") == game && Get(r, "name") == name)
                    all.Add(new Store.Score { Account = Get(r, "account"), Nicky = Get(r, "nicky"), Value = Number(Get(r, "score")) });
            foreach (Store.Score s in m_Store.Scores(game, name))
            {
                all.RemoveAll(x => x.Account == s.Account);
                all.Add(s);
            }
            return all.OrderByDescending(s => s.Value).ThenBy(s => s.Account, StringComparer.Ordinal).ToList();
        }

        // The player's own row (key=value lines with the 1-based rank), or nothing when the player has no score there.
        string UserRow(string game, string name, string account)
        {
            List<Store.Score> board = Board(game, name);
            int i = board.FindIndex(s => s.Account == account);
            if (i < 0) return "";
            return "nicky=" + board[i].Nicky + "\naccount=" + account + "\nscore=" + board[i].Value + "\nrankno=" + (i + 1);
        }

        // ---- files beside it ----
        string List(string name)
        {
            string p = Path.Combine(DataFolder, name);
            return System.IO.File.Exists(p) ? System.IO.File.ReadAllText(p).Replace("\r", "").TrimEnd('\n') : "";
        }

        static List<Dictionary<string, string>> Table(string text)
        {
            List<Dictionary<string, string>> rows = new List<Dictionary<string, string>>();
            string[] lines = text.Split('\n');
            string[] head = lines[0].Split('\t');
            foreach (string line in lines.Skip(1))
            {
                if (line.Trim().Length == 0) continue;
                string[] cells = line.Split('\t');
                Dictionary<string, string> row = new Dictionary<string, string>();
                for (int i = 0; i < head.Length; i++) row[head[i]] = i < cells.Length ? cells[i] : "";
                rows.Add(row);
            }
            return rows;
        }

        // GET of a file: Data/Pages/<path>, or a level file from a folder Files.txt maps (URL folder -> assets folder).
        byte[] File(string path)
        {
            string root = Path.Combine(DataFolder, "Pages"), rest = path;
            int slash = path.IndexOf('/');
            if (slash > 0 && m_Assets != null)
                foreach (Dictionary<string, string> m in Table(List("Files.txt")))
                    if (Get(m, "url") == path.Substring(0, slash)) { root = Path.Combine(m_Assets, Get(m, "folder")); rest = path.Substring(slash + 1); }
            root = Path.GetFullPath(root);
            string full = Path.GetFullPath(Path.Combine(root, rest));
            bool inside = full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.Ordinal);
            return inside && System.IO.File.Exists(full) ? System.IO.File.ReadAllBytes(full) : null;
        }
    }
}
