using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the game through the console player, with its own preferences file and its log.
/// Disposing it checks that the log holds no exception and no error.
/// </summary>
public class Jogo : IDisposable {
	public readonly StringWriter log = new StringWriter();
	readonly TextWriter saida = Console.Out;
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

	// Est's static fields as the first start finds them, given back to every start.
	static readonly Dictionary<FieldInfo, object> estInicial = typeof(Est).GetFields(BindingFlags.Static | BindingFlags.Public).ToDictionary(f => f, f => f.GetValue(null));

	public Jogo(string usuarioFacebook = null) {
		Console.SetOut(log);
		Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
		Environment.SetEnvironmentVariable("GAME_FACEBOOK_USER", usuarioFacebook);
		foreach (var f in estInicial) f.Key.SetValue(null, f.Value);
		Jogador.Carregar();
	}

	/// <summary>
	/// Picks the language by its flag's x (200 English, -200 Spanish) and starts that theme.
	/// </summary>
	public void Joga(int xBandeira = 200, int tema = 1) {
		Faz("drag btPlay 0 " + xBandeira, "wait 2", "click bt_tema" + tema, "wait 1");
	}

	public void Faz(params string[] comandos) {
		foreach (var c in comandos) Jogador.Executar(c);
	}

	public static GameObject Obj(string nome) { return GameObject.Find(nome); }
	public static string Texto(string nome) { return Obj(nome).GetComponent<tk2dTextMesh>().text; }
	public static string Sprite(string nome) { return Obj(nome).GetComponent<tk2dSprite>().spriteName; }
	/// <summary>
	/// The alpha of a theme button's lock: 1 locked, 0 open.
	/// </summary>
	public static float Trancado(int tema) { return Obj("bt_tema" + tema).transform.Find("trancado").GetComponent<tk2dSprite>().color.a; }

	/// <summary>
	/// Takes the clock down ten seconds at a time until the game is over, then lets the score screen count.
	/// </summary>
	public void FimDeJogo() {
		while (Est.jogoEmAndamento) Faz("key A");
		Faz("wait 3");
	}

	public static Bubble[] Bolhas() { return Est.plcBubbles.transform.Cast<Transform>().Select(t => t.GetComponent<Bubble>()).Where(b => b != null).ToArray(); }

	/// <summary>
	/// Taps the word's letters, each on the first bubble of that letter not yet selected.
	/// </summary>
	public void Soletra(string palavra) {
		foreach (char c in palavra) {
			var bolhas = Motor.Ativos().Where(o => o.name == "bubble_" + c).ToList();
			Faz("click bubble_" + c + " " + (bolhas.FindIndex(o => !o.GetComponent<Bubble>().selecionada) + 1));
		}
	}

	public void Dispose() {
		Console.SetOut(saida);
		File.Delete(prefs);
		Assert.DoesNotContain("Exception", log.ToString());
		Assert.DoesNotContain("Error:", log.ToString());
	}
}
