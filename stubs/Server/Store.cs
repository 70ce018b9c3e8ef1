// Stand-in for the social network's web server, which is not here: what the requests gave it,
// kept in memory as collections of records with string fields, ids from one counter, and sessions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace StandIn
{
    public class Store
    {
        private readonly Dictionary<string, List<Dictionary<string, string>>> collections = new Dictionary<string, List<Dictionary<string, string>>>();
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private int counter;

        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string> { ["site_name"] = "Stand-in", ["language"] = "english" };

        public List<Dictionary<string, string>> All(string collection) =>
            collections.TryGetValue(collection, out var records) ? records : collections[collection] = new List<Dictionary<string, string>>();

        public Dictionary<string, string> Add(string collection, IDictionary<string, string> fields)
        {
            var record = new Dictionary<string, string>(fields) { ["id"] = (++counter).ToString() };
            All(collection).Add(record);
            return record;
        }

        public Dictionary<string, string> Find(string collection, string field, string value) =>
            value == null ? null : All(collection).FirstOrDefault(r => r.TryGetValue(field, out var v) && v == value);

        public bool Remove(string collection, Dictionary<string, string> record) => record != null && All(collection).Remove(record);

        /// <summary>
        /// The stand-in's own call for tests: marks an order paid, as a payment provider would once paid.
        /// Nothing else does; every order starts unpaid.
        /// </summary>
        public bool MarkPaid(string reference)
        {
            var order = Find("orders", "reference", reference);
            if (order != null)
                order["status"] = "paid";
            return order != null;
        }

        public string NewSession(string userId)
        {
            var token = Guid.NewGuid().ToString("N");
            sessions[token] = userId;
            return token;
        }

        public string UserOf(string token) => token != null && sessions.TryGetValue(token, out var userId) ? userId : null;

        public List<string> SessionsOf(string userId) => sessions.Where(s => s.Value == userId).Select(s => s.Key).ToList();

        public void EndSessions(Func<KeyValuePair<string, string>, bool> which)
        {
            foreach (var token in sessions.Where(which).Select(s => s.Key).ToList())
                sessions.Remove(token);
        }
    }
}
