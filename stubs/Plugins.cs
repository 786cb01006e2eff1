// Stand-ins for the device plug-ins, not their code: FlurryAgent (analytics) prints each call;
// EtceteraAndroid shows its alert on the console, where the player answers it (EtceteraAndroidManager
// raises the button pressed); DialogManager keeps its labels.
using System;
using UnityEngine;

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public void onStartSession(string apiKey) { Debug.Log("Flurry onStartSession " + apiKey); }
	public void setUserID(string id) { Debug.Log("Flurry setUserID " + id); }
	public void logEvent(string evento) { Debug.Log("Flurry logEvent " + evento); }
	public void onEndSession() { Debug.Log("Flurry onEndSession"); }
}

public static class EtceteraAndroid {
	internal static string[] botoes;

	public static void showAlert(string title, string message, string positiveButton, string negativeButton) {
		botoes = new[] { positiveButton, negativeButton };
		Debug.Log("Alert " + title + ": " + message + " [" + positiveButton + "] [" + negativeButton + "]");
	}
}

public static class EtceteraAndroidManager {
	public static event Action<string> alertButtonClickedEvent;

	internal static void Reiniciar() { alertButtonClickedEvent = null; EtceteraAndroid.botoes = null; }

	/// The player presses a button of the alert on show.
	internal static bool Responder(string botao) {
		if (EtceteraAndroid.botoes == null || Array.IndexOf(EtceteraAndroid.botoes, botao) < 0) return false;
		EtceteraAndroid.botoes = null;
		if (alertButtonClickedEvent != null) alertButtonClickedEvent(botao);
		return true;
	}
}

public class DialogManager {
	public static readonly DialogManager Instance = new DialogManager();
	public string[] labels;
	public void SetLabel(string ok, string cancel, string close) { labels = new[] { ok, cancel, close }; }
}
