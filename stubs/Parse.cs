//-- Stand-in for the Parse SDK and its server (no package is served): a small store kept in the file that PARSE_STORE names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace Parse {
	public class ParseObject {
		internal string className;
		internal Dictionary<string, object> data = new Dictionary<string, object>();

		public ParseObject (string className) { this.className = className; }

		public object this[string key] {
			get { return data[key]; }
			set { data[key] = value; }
		}

		//-- Numbers convert, as the real one does
		public T Get<T> (string key) { return (T)Convert.ChangeType(data[key], typeof(T)); }

		/// <summary>
		/// Writes to the local file before returning an already completed task, unlike the real
		/// SDK, which saves to the server in the background.
		/// </summary>
		public Task SaveAsync () {
			Store.Save(this);
			return Task.CompletedTask;
		}

		public static ParseQuery GetQuery (string className) { return new ParseQuery(className); }
	}

	public class ParseQuery {
		string className, order;
		/// <summary>
		/// There is no limit unless Limit is called, unlike the real Parse query, which returns at
		/// most 100 results by default.
		/// </summary>
		int limit = int.MaxValue;

		internal ParseQuery (string className) { this.className = className; }
		public ParseQuery OrderByDescending (string key) { order = key; return this; }
		public ParseQuery Limit (int count) { limit = count; return this; }
		public Task<IEnumerable<ParseObject>> FindAsync () { return Task.FromResult(Store.Find(className, order, limit)); }
	}

	//-- The signed-in user is the one that PARSE_USER names; none set, nobody is signed in
	public class ParseUser {
		public string Username;
		public static ParseUser CurrentUser {
			get {
				string name = Environment.GetEnvironmentVariable("PARSE_USER");
				return string.IsNullOrEmpty(name) ? null : new ParseUser { Username = name };
			}
		}
	}

	//-- Each object a row: "objectId", "className" and its fields
	static class Store {
		static object gate = new object();

		static string StoreFile () { return Environment.GetEnvironmentVariable("PARSE_STORE") ?? "parse-store.json"; }

		static List<Dictionary<string, object>> Rows () {
			if (!File.Exists(StoreFile())) return new List<Dictionary<string, object>>();
			var rows = (List<object>)Facebook.MiniJSON.Json.Deserialize(File.ReadAllText(StoreFile()));
			return rows.Cast<Dictionary<string, object>>().ToList();
		}

		internal static IEnumerable<ParseObject> Find (string className, string order, int limit) {
			lock (gate) {
				var rows = Rows().Where(r => (string)r["className"] == className);
				if (order != null) rows = rows.OrderByDescending(r => r.TryGetValue(order, out var v) ? Convert.ToDouble(v) : double.MinValue);
				return rows.Take(limit).Select(r => new ParseObject(className) { data = r }).ToList();
			}
		}

		internal static void Save (ParseObject o) {
			lock (gate) {
				var rows = Rows();
				if (!o.data.ContainsKey("objectId")) {
					o.data["objectId"] = Guid.NewGuid().ToString("N").Substring(0, 10);
					o.data["className"] = o.className;
					rows.Add(o.data);
				} else {
					rows[rows.FindIndex(r => (string)r["objectId"] == (string)o.data["objectId"])] = o.data;
				}
				File.WriteAllText(StoreFile(), JsonSerializer.Serialize(rows));
			}
		}
	}
}
