// What the stand-in game server keeps: committed scores, level progress and pay orders, each appended as a tab line
// to a file in its store folder (Commits.txt, Progress.txt, Orders.txt) and read back when that folder is opened again.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace GameServer
{
    sealed class Store
    {
        internal sealed class Score { public string Account, Nicky; public int Value; }
        internal sealed class PayOrder { public string Id, Goods; public int State; }

        readonly string m_Folder;
        readonly Dictionary<string, Score> m_Scores = new Dictionary<string, Score>();   // "game\tname\taccount"
        readonly Dictionary<string, PayOrder> m_Orders = new Dictionary<string, PayOrder>();

        /// <summary>A store kept in folder (null: kept in memory only), with what the folder already holds.</summary>
        public Store(string folder)
        {
            m_Folder = folder;
            if (folder == null) return;
            Directory.CreateDirectory(folder);
            foreach (string[] c in Read("Commits.txt", 7))
                Add(c[1], c[2], c[3], c[4], int.Parse(c[5], CultureInfo.InvariantCulture), c[6] == "1");
            foreach (string[] c in Read("Orders.txt", 10))
                m_Orders[c[1]] = new PayOrder { Id = c[1], Goods = c[7], State = int.Parse(c[9], CultureInfo.InvariantCulture) };
        }

        /// <summary>A score sent to a board: the best one counts, or, with sum, the total of all sent.</summary>
        public void Commit(string account, string nicky, string game, string name, int score, bool sum)
        {
            Add(account, nicky, game, name, score, sum);
            Append("Commits.txt", "time\taccount\tnicky\tgame\tname\tscore\tsum", account, nicky, game, name, Text(score), sum ? "1" : "0");
        }

        void Add(string account, string nicky, string game, string name, int score, bool sum)
        {
            Score s;
            string key = game + "\t" + name + "\t" + account;
            if (!m_Scores.TryGetValue(key, out s)) m_Scores[key] = s = new Score { Account = account, Value = sum ? 0 : int.MinValue };
            s.Nicky = nicky;
            s.Value = sum ? s.Value + score : Math.Max(s.Value, score);
        }

        public IEnumerable<Score> Scores(string game, string name)
        {
            string prefix = game + "\t" + name + "\t";
            return m_Scores.Where(kv => kv.Key.StartsWith(prefix, StringComparison.Ordinal)).Select(kv => kv.Value);
        }

        public void Progress(string account, string nicky, int level, int star, int score, string killed)
        {
            Append("Progress.txt", "time\taccount\tnicky\tlevel\tstar\tscore\tkilled", account, nicky, Text(level), Text(star), Text(score), killed);
        }

        /// <summary>A new pay order (state 0, unpaid); returns its id.</summary>
        public string Order(string account, string server, string name, string count, string currence, string goods, string desc)
        {
            PayOrder o = new PayOrder { Id = "ORD" + (m_Orders.Count + 1).ToString("D6", CultureInfo.InvariantCulture), Goods = goods };
            m_Orders[o.Id] = o;
            Append("Orders.txt", "time\torder\taccount\tserver\tname\tcount\tcurrence\tgoods\tdesc\tstate", o.Id, account, server, name, count, currence, goods, desc, Text(o.State));
            return o.Id;
        }

        public PayOrder FindOrder(string id)
        {
            PayOrder o;
            return m_Orders.TryGetValue(id ?? "", out o) ? o : null;
        }

        static string Text(int n) { return n.ToString(CultureInfo.InvariantCulture); }

        void Append(string file, string header, params string[] cells)
        {
            if (m_Folder == null) return;
            string path = Path.Combine(m_Folder, file);
            string line = DateTime.UtcNow.ToString("s", CultureInfo.InvariantCulture) + "\t"
                + string.Join("\t", cells.Select(c => (c ?? "").Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' '))) + "\n";
            File.AppendAllText(path, (File.Exists(path) ? "" : header + "\n") + line);
        }

        IEnumerable<string[]> Read(string file, int columns)
        {
            string path = Path.Combine(m_Folder, file);
            if (!File.Exists(path)) return new string[0][];
            return File.ReadAllLines(path).Skip(1).Select(l => l.Split('\t')).Where(c => c.Length >= columns);
        }
    }
}
