//-- Stand-in for the Facebook SDK (a sign-in service, not rebuilt): logs in at once and answers a feed story as sent.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

public delegate void InitDelegate ();
public delegate void HideUnityDelegate (bool isGameShown);
public delegate void FacebookDelegate (FBResult result);

public class FBResult {
	public string Text, Error;
}

public static class FB {
	public static bool IsLoggedIn;
	//-- Only a test's own call sets these: a login error or cancel, another feed answer
	public static string loginError;
	public static bool loginCancel;
	public static string feedText = "{\"request\":\"1\",\"to\":[]}";

	public static void Init (InitDelegate onInitComplete, HideUnityDelegate onHideUnity) { onInitComplete(); }

	public static void Login (string scope, FacebookDelegate callback) {
		IsLoggedIn = loginError == null && !loginCancel;
		callback(new FBResult { Text = "", Error = loginError });
	}

	public static void Logout () { IsLoggedIn = false; }

	public static void Feed (string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
		string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, FacebookDelegate callback) {
		Debug.Log("Feed story: " + linkName + " " + link);
		callback(new FBResult { Text = feedText });
	}
}

namespace Facebook.MiniJSON {
	//-- Hands on to System.Text.Json: objects as Dictionary<string, object>, arrays as List<object>; null for text that is not JSON
	public static class Json {
		public static object Deserialize (string json) {
			try {
				return json == null ? null : Value(JsonDocument.Parse(json).RootElement);
			} catch (JsonException) {
				return null;
			}
		}

		static object Value (JsonElement e) {
			switch (e.ValueKind) {
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Value(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
