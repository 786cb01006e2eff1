/*
 * Builds the whole scene in code: the camera and sound sources, the start screen with its menu,
 * theme, ranking and trophy sections, the game screen with its score, pause and phase panels, and
 * an inactive holder of templates, then puts Main, Animations and Server on the camera and hands
 * Main its templates and objective slots. Every object goes through Obj, which parents it at its
 * parent's origin, adds the asked components and adds a Button when the name matches a Button
 * method. Sections not on show at start are moved to x = 1000 and the game screen to x = 5000.
 * Montar runs inside Motor.Carregar, which wakes the objects only after it returns, so fields set
 * late here are in place before any Awake.
 */
using UnityEngine;
using System.Reflection;

/// <summary>
/// The start: creates what the scene held, the objects that the scripts find by name with the
/// components that they get, and the prefabs handed to Main. The setting GAME_SERVER_URL points
/// Server at the game's server.
/// </summary>
public static class Cena {

	/// <summary>
	/// Short aliases for the three component types that most objects take.
	/// </summary>
	static System.Type S = typeof(tk2dSprite), T = typeof(tk2dTextMesh), A = typeof(Animation);

	/// <summary>
	/// An object named after a Button method gets a Button.
	/// </summary>
	static GameObject Obj(string nome, GameObject pai, params System.Type[] tipos) {
		var g = new GameObject(nome);
		// A root stays at the world origin; a child is put at its parent's origin, since setting
		// parent keeps the world position and would otherwise leave the child's local position
		// equal to minus the parent's position.
		if (pai != null) {
			g.transform.parent = pai.transform;
			g.transform.localPosition = Vector3.zero;
		}
		foreach (var t in tipos) g.AddComponent(t);
		// Only non-public instance methods of Button count, so a public method, or renaming either
		// the method or the object, silently leaves that object without a Button.
		if (typeof(Button).GetMethod(nome, BindingFlags.NonPublic | BindingFlags.Instance) != null) g.AddComponent<Button>();
		return g;
	}

	static void Objs(GameObject pai, System.Type tipo, params string[] nomes) {
		foreach (var n in nomes) {
			// A null type is routed to the overload with no types, because passing it on would
			// make a params array holding one null and reach AddComponent(null).
			if (tipo == null) Obj(n, pai);
			else Obj(n, pai, tipo);
		}
	}

	/// <summary>
	/// A cube collider whose side is lado on every axis; callers set isTrigger themselves where
	/// needed.
	/// </summary>
	static BoxCollider Colisor(GameObject g, float lado) {
		var c = g.AddComponent<BoxCollider>();
		c.size = new Vector3(lado, lado, lado);
		return c;
	}

	public static void Montar() {
		var camera = Obj("Main Camera", null, typeof(AudioSource), typeof(Camera));
		Obj("sonsFX", null, typeof(AudioSource));
		Obj("sonsBolhaFX", null, typeof(AudioSource));

		var inicial = Obj("telaInicial", null);
		var menu = Obj("boxMenuPrincipal", inicial);
		Objs(menu, S, "btFace", "btSom");
		Objs(menu, null, "btSair", "btRanking", "btTrofeu", "barraSetas");
		var usa = Obj("btUSA", menu, typeof(MouseOver));
		var spain = Obj("btSpain", menu, typeof(MouseOver));
		var play = Obj("btPlay", menu, A, typeof(btPlaySlider));
		play.transform.localPosition = new Vector3(0f, -32.45947f, 0f);
		Colisor(usa, 100f);
		Colisor(spain, 100f);
		Colisor(play, 100f);
		// btPlaySlider gets direct references to the two language buttons' MouseOver components,
		// so those buttons must be built before this line.
		play.GetComponent<btPlaySlider>().englishbt = usa.GetComponent<MouseOver>();
		play.GetComponent<btPlaySlider>().spanishbt = spain.GetComponent<MouseOver>();

		var tema = Obj("telaTema", inicial);
		Objs(tema, null, "btVoltarTelaTema", "linha1", "linha2");
		// The theme screen's parts that no script moves come and go with flagL1, which its show and hide scale.
		var bandeira = Obj("flagL1", tema, S);
		Obj("btVoltarTelaInicial", bandeira);
		Objs(bandeira, S, "flagL2", "imgTituloLista");
		// i runs 1 to 5: bt_tema1..bt_tema5 under the theme screen, each with trancado and tema
		// sprites, and btSelTema_1..btSelTema_5 directly under the start screen.
		for (int i = 1; i < 6; i++) {
			var bt = Obj("bt_tema" + i, tema);
			Objs(bt, S, "trancado", "tema");
			Obj("btSelTema_" + i, inicial, S);
		}
		Objs(inicial, null, "rankLinha", "btrankVoltar", "btVoltarTrofeu", "imgTrofeu");
		// Six ranking rows rank1..rank6, each with nome and pontos texts, and six bolha1..bolha6
		// holding a pos text.
		for (int i = 1; i < 7; i++) {
			Objs(Obj("rank" + i, inicial, S), T, "nome", "pontos");
			Obj("pos", Obj("bolha" + i, inicial), T);
		}
		Obj("txtDescricaoTrofeu", Obj("plcCaixaDescricao", inicial), T);
		// Ten trophy bubbles b_1..b_10, each b_i > bolha > conq sprite.
		for (int i = 1; i < 11; i++) {
			Obj("conq", Obj("bolha", Obj("b_" + i, inicial, A, typeof(BolhaTrofeu))), S);
		}
		// The theme, ranking and trophy screens wait off screen, where their hide animations leave them.
		foreach (Transform t in tema.transform) t.localPosition = new Vector3(1000f, 0f, 0f);
		// The theme screen object itself stays at the origin, as only its children were moved; the
		// menu also stays, so only the menu shows at start.
		foreach (Transform t in inicial.transform) {
			if (t != menu.transform && t != tema.transform) t.localPosition = new Vector3(1000f, 0f, 0f);
		}

		var game = Obj("telaGame", null);
		// The game screen waits far to the right at x = 5000 until a script brings it in.
		game.transform.position = new Vector3(5000f, 0f, 0f);
		Obj("bckTema", game, S);
		Obj("containerBolhas", game);
		Objs(game, T, "txtPalavraSendoDigitada", "txtPalavrasAMontar", "txtNumFase", "pontosT", "tempoT", "bonusPontosT", "bonusTempoT");
		Obj("imgBoxImg", game, S);
		Objs(game, null, "btnConfirmaWord", "btnLimpaWord");
		Colisor(Obj("btPause", game, typeof(Renderer)), 60f);
		Obj("ponteiro", Obj("boxRelogio", game), S);
		for (int i = 0; i < 5; i++) {
			// Five markers risco0..risco4, each with an animation and an indOK child.
			Obj("indOK", Obj("risco" + i, game, A));
		}
		var conquista = Obj("boxConquistasup", game);
		// The achievement box starts 300 above the game screen's centre.
		conquista.transform.localPosition = new Vector3(0f, 300f, 0f);
		Obj("conquistaImg", conquista, S);

		var fundo = Obj("fundoFase", game);
		var score = Obj("plcScore", fundo, A);
		Obj("txtPontosFinal", score, T);
		Objs(score, S, "estrela1", "estrela2", "estrela3");
		Objs(score, null, "btMenuScore", "btRankingScore", "btReplayScore", "btnShare");
		var objetivos = Obj("plcObjetivos", fundo, A);
		Objs(objetivos, null, "btPlayPause", "btVoltarPause", "MenuDORLEZO");
		Obj("txtFase", Obj("plcFase", fundo, S, A), T);
		Obj("plcAvisoTema", fundo, S, A);
		Objs(fundo, S, "plcBoxFase", "tituloObj", "tituloPontos", "imgRecorde");

		// Prefabs are kept under an inactive object: not found, not updated, and their clones are active.
		var moldes = Obj("moldes", null);
		// Deactivated before anything goes under it, so every template below is inactive in the
		// hierarchy and none of its scripts wake here.
		moldes.SetActive(false);
		var bolha = Obj("bubble", moldes, typeof(Bubble), typeof(Rigidbody), A);
		// A trigger with a kinematic body: the bubble is not pushed by contacts.
		Colisor(bolha, 70f).isTrigger = true;
		bolha.rigidbody.isKinematic = true;
		Obj("bolha", bolha, S, typeof(Bomba));
		Objs(bolha, S, "bonus", "letra");
		Obj("txtBomba", bolha, T);

		var main = camera.AddComponent<Main>();
		camera.AddComponent<Animations>();
		var server = camera.AddComponent<Server>();
		// The setting overrides Server.url only when set and not empty; otherwise Server keeps its
		// own value.
		var url = System.Environment.GetEnvironmentVariable("GAME_SERVER_URL");
		if (!string.IsNullOrEmpty(url)) server.url = url;
		main.bubble = bolha;
		// The effect templates are empty objects with no components.
		main.efeitoBolhaBoa = Obj("efeitoBolhaBoa", moldes);
		main.efeitoClick = Obj("efeitoClick", moldes);
		main.efeitoNegativo = Obj("efeitoNegativo", moldes);
		main.efeitoBomba = Obj("efeitoBomba", moldes);
		main.efeitoEstrela = Obj("efeitoEstrela", moldes);
		// The objective icons and texts live under plcObjetivos, the pause panel.
		main.iconeObj1 = Obj("iconeObj1", objetivos, S);
		main.iconeObj2 = Obj("iconeObj2", objetivos, S);
		main.iconeObj3 = Obj("iconeObj3", objetivos, S);
		main.txtObj1 = Obj("txtObj1", objetivos, T);
		main.txtObj2 = Obj("txtObj2", objetivos, T);
		main.txtObj3 = Obj("txtObj3", objetivos, T);
	}
}
