// Stand-in for the Facebook SDK (FB, FBResult, Facebook.HttpMethod), not its code: a plain sign-in whose
// user comes from the setting GAME_FACEBOOK_USER ("id;name" or "id;name;email"). With no user set,
// Login answers with an error. Feed prints the post.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook {
	public enum HttpMethod { GET, POST }
}

public class FBResult {
	public string Error, Text;
}

public static class FB {
	public static bool IsLoggedIn { get; private set; }

	static string[] Usuario() {
		var u = Environment.GetEnvironmentVariable("GAME_FACEBOOK_USER");
		return string.IsNullOrEmpty(u) ? null : u.Split(';');
	}

	internal static void Reiniciar() { IsLoggedIn = false; }

	public static void Init(Action onInitComplete, Action<bool> onHideUnity) { onInitComplete(); }

	public static void Login(string scope, Action<FBResult> callback) {
		IsLoggedIn = Usuario() != null;
		Debug.Log("FB.Login " + (IsLoggedIn ? Usuario()[1] : "failed"));
		callback(IsLoggedIn ? new FBResult { Text = "{}" } : new FBResult { Error = "no Facebook user is set" });
	}

	public static void Logout() { IsLoggedIn = false; }

	public static void API(string query, Facebook.HttpMethod method, Action<FBResult> callback) {
		var u = Usuario();
		if (!IsLoggedIn || u == null || query != "me") { callback(new FBResult { Error = "not logged in" }); return; }
		var eu = new Dictionary<string, string> { { "id", u[0] }, { "name", u[1] } };
		if (u.Length > 2) eu["email"] = u[2];
		callback(new FBResult { Text = MiniJSON.Json.Serialize(eu) });
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture,
			string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback) {
		Debug.Log("FB.Feed " + linkName + " | " + linkCaption + " | " + linkDescription + " | " + link + " | " + picture);
		callback(new FBResult { Text = "{\"id\":\"post\"}" });
	}
}
