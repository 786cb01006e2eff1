// The console player: the host's part that Unity plays in the real game, not Unity's code. It starts the
// stand-in game server, loads the start (Cena) on the stand-in engine and plays the commands read from
// standard input; the log goes to standard output.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Jogador {

	public static int Main(string[] args) {
		Carregar();
		string linha;
		while (!Motor.saindo && (linha = Console.ReadLine()) != null) Executar(linha);
		if (!Motor.saindo) Executar("quit");
		return 0;
	}

	/// A fresh start: the stand-in server, the engine and the plug-ins anew, then the start's objects.
	public static void Carregar() {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", ServidorJogo.Iniciar());
		Motor.Reiniciar();
		FB.Reiniciar();
		EtceteraAndroidManager.Reiniciar();
		Motor.Carregar(Cena.Montar);
	}

	static GameObject Achar(string nome, int n) {
		var g = Motor.Ativos().Where(o => o.name == nome).Skip(n - 1).FirstOrDefault();
		if (g == null) Console.WriteLine("no active object " + nome);
		return g;
	}

	static bool SobPonteiro(GameObject g) { return g.collider != null && g.collider.Contem(Motor.ponteiro); }

	public static void Executar(string linha) {
		var p = linha.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0) return;
		var resto = p.Length > 1 ? p[1] : "";
		var a = resto.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		GameObject g;
		switch (p[0]) {
			case "click":
				if ((g = Achar(a[0], a.Length > 1 ? int.Parse(a[1]) : 1)) == null) return;
				Motor.ponteiro = g.transform.position;
				Motor.Quadro(() => { if (g.collider == null || g.collider.enabled) Motor.Enviar(g, "OnMouseDown"); });
				break;
			case "drag":
				if ((g = Achar(a[0], 1)) == null) return;
				float x1 = float.Parse(a[1]), x2 = float.Parse(a[2]), y = g.transform.position.y;
				Motor.ponteiro = new Vector3(x1, y, 0f);
				Motor.Quadro(() => Motor.Enviar(g, "OnMouseDown"));
				// The pointer lets go early when the screen changes under it and takes the object away.
				for (int i = 1; i <= 10 && (i == 1 || SobPonteiro(g)); i++)
					Motor.Quadro(() => { Motor.ponteiro = new Vector3(x1 + (x2 - x1) * i / 10f, y, 0f); Motor.Enviar(g, "OnMouseDrag"); });
				break;
			case "key":
				Motor.teclas.Add((KeyCode)Enum.Parse(typeof(KeyCode), resto, true));
				Motor.Quadro();
				break;
			case "wait":
				for (int i = (int)Math.Round(float.Parse(resto) / Motor.QUADRO); i > 0 && !Motor.saindo; i--) Motor.Quadro();
				break;
			case "answer":
				if (!EtceteraAndroidManager.Responder(resto)) Console.WriteLine("no alert with " + resto);
				Motor.Quadro();
				break;
			case "show":
				Mostrar();
				break;
			case "quit":
				Application.Quit();
				break;
			default:
				Console.WriteLine("commands: click NAME [N], drag NAME X1 X2, key KEY, wait SECONDS, answer TEXT, show, quit");
				break;
		}
		if (Motor.saindo) Motor.Encerrar();
	}

	// On screen: within 512 of the centre across and 300 up and down, with no scale axis at 0.
	static bool NaTela(GameObject o) {
		Vector3 p = o.transform.position, e = o.transform.lossyScale;
		return Math.Abs(p.x) <= 512f && Math.Abs(p.y) < 300f && e.x != 0f && e.y != 0f;
	}

	/// A bubble's letter, then what sets it apart from a plain one: its bubble sprite, its bonus icon, its bomb count.
	static string Bolha(GameObject b) {
		tk2dSprite bolha = b.transform.Find("bolha").GetComponent<tk2dSprite>(), bonus = b.transform.Find("bonus").GetComponent<tk2dSprite>();
		var marcas = new[] { bolha.spriteName == "bolha-normal" ? null : bolha.spriteName, bonus.color.a > 0 ? bonus.spriteName : null,
			b.transform.Find("txtBomba").GetComponent<tk2dTextMesh>().text }.Where(m => !string.IsNullOrEmpty(m)).ToList();
		return b.name.Substring(7) + (marcas.Count == 0 ? "" : "[" + string.Join(" ", marcas) + "]");
	}

	static void Mostrar() {
		// Outside the bubbles, which are listed with their letters.
		var ativos = Motor.Ativos().Where(o => NaTela(o) && !o.name.StartsWith("bubble_")
			&& (o.transform.parent == null || !o.transform.parent.name.StartsWith("bubble_"))).ToList();
		Console.WriteLine("screen: " + (Est.currentTela == "" ? "telInicial" : Est.currentTela));
		foreach (var t in ativos.Select(o => o.GetComponent<tk2dTextMesh>()).Where(t => t != null && t.text != ""))
			Console.WriteLine("text " + t.name + ": " + t.text.Replace("\n", " "));
		foreach (var s in ativos.Select(o => o.GetComponent<tk2dBaseSprite>()).Where(s => s != null && s.color.a > 0))
			Console.WriteLine("sprite " + (s.spriteName == null ? s.transform.parent.name + "/" + s.name : s.name + ": " + s.spriteName)
				+ (s.color == Color.white ? "" : " " + s.color));
		Console.WriteLine("bubbles: " + string.Join(" ", Motor.Ativos().Where(o => o.name.StartsWith("bubble_")).Select(Bolha)));
		Console.WriteLine("buttons: " + string.Join(" ", ativos.Where(o => o.GetComponent<Button>() != null
			&& (o.collider == null || o.collider.enabled) && (o.renderer == null || o.renderer.enabled)).Select(o => o.name)));
	}
}
