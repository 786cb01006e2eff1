/*
 * Runs a word-bubble game: letter bubbles float on screen, and the player selects them to spell
 * five target words per phase against a countdown clock. StartGame loads a word list for the
 * chosen language and theme. It buckets the words by length and queues fifty target words plus
 * their letters. insereNovasBubbles and insereNovasPalavras then feed those letters and words onto
 * the screen, using two cursors that only move forward. confirmaPalavra, proximaFase and GameOver
 * move the run along, and atualizaPontos writes progress into the shared Est.dados dictionary
 * saved in PlayerPrefs. Much of the flow is delayed through setTimeout coroutines, so many steps
 * finish one or two seconds after the call that starts them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.Linq;
using AssemblyCSharp;

/// <summary>
/// Analytics event kinds; RegistrarEvento maps each one to a string through _eventos before logging
/// it with FlurryAgent.
/// </summary>
public enum Eventos{
	AbrirJogo,
	Ranking,
	Conquistas,
	English,
	Spanish,
	Jogo,
	GameOver,
	Inicial,
	Tema
}
/// <summary>
/// Controller that holds the run state and registers itself as Est.main in Awake, so other scripts
/// reach it through that static field.
/// </summary>
public class Main : MonoBehaviour {
	
	public GameObject iconeObj1, iconeObj2, iconeObj3, txtObj1, txtObj2, txtObj3;
	public GameObject boxs, boxRanking;
	public GameObject bubble, efeitoBolhaRuim, efeitoBolhaBoa, efeitoSelecionarBolha, efeitoClick, efeitoEstrela, efeitoConfirmarLetra, efeitoNegativo, efeitoBomba;
	public tk2dSprite imgBoxImg;
	public GameObject boxMenuPrincipal, telaTema, fundoFase, menuDORLEZO;
	
	public tk2dSprite plcFase, plcAvisoTema, plcBoxFase, tituloObj, tituloPontos, imgRecorde;
	
	/// <summary>
	/// Incremented by devolveLetrasExplodidas; nothing else in this class reads it.
	/// </summary>
	private int letrasExplodidas = 0;
	private bool alertaDado = false;
	
	
	/// <summary>
	/// One slot only; StartGame fills index 0 with the TextAsset named
	/// "&lt;language&gt;_&lt;theme&gt;".
	/// </summary>
	private TextAsset[] temaOriginal = new TextAsset[1];
	private List<string> temaNormalizado;
	/// <summary>
	/// Index is word length. The array has 13 slots, so lengths 3 to 12 are usable; StartGame drops
	/// lengths of 2 or less and 13 or more before indexing.
	/// </summary>
	private List<string>[] palavrasSeparadasPorLength = new List<string>[13];
	/// <summary>
	/// The fifty target words for a run, five per phase in phase order; indiceUltimaPalavra marks
	/// how many have been shown.
	/// </summary>
	private List<string> palavrasAProcurar = new List<string>();
	/// <summary>
	/// Letters of every target word in queue order; indiceLetraAtual marks how many have been
	/// turned into bubbles.
	/// </summary>
	private List<char> letrasNaTela = new List<char>();
	
	public string linguaAtual = "English";
	public string palavraSendoDigitada = "";
	
	public List<Bubble> selectedBubbles = new List<Bubble>();
	/// <summary>
	/// Words currently listed for the player. A solved word is replaced in place with the sentinel
	/// "123", so positions stay aligned with the risco0 to risco4 strike-through objects.
	/// </summary>
	public List<string> palavrasNaTela = new List<string>();
	
	private List<Bubble> bombasNaTela = new List<Bubble>();
	
	/// <summary>
	/// Words solved in the current phase; five in a row triggers proximaFase.
	/// </summary>
	int countAcerto = 0;

	/// <summary>
	/// Starts at -5 and counts up in Update. A hint fires at timerHelpMaximo (3), so the first hint
	/// comes about 8 seconds into a phase and later ones every 3 seconds.
	/// </summary>
	private float timerHelp = -5;
	private float timerHelpMaximo = 3;
	
	private int[] configuracaoFases;
	public bool comecouAlerta = false;
	private Bubble bolhaHelp;
	
	public float tempPontosBonus = 0;
	public float tempTempoBonus = 0;
	
	/// <summary>
	/// Read cursor into letrasNaTela. It advances by the requested count even when fewer letters
	/// were left.
	/// </summary>
	private int indiceLetraAtual = 0;
	private int indiceUltimaPalavra = 0;

	/// <summary>
	/// Seconds given at the start of each run.
	/// </summary>
	private float tempoOficial = 240;
	private bool ajudaAtiva = false;

	private bool estrela1 = false;
	private bool estrela2 = false;
	private bool estrela3 = false;

	public GameObject btFace;

	/// <summary>
	/// Unlock thresholds per language. A theme key maps to the level the previous theme must reach;
	/// for example, tema2 opens once tema1's stored level is 3 or more. proximaFase looks up "tema"
	/// + (current theme + 1), so playing theme 5 reads the tema6 entry.
	/// </summary>
	private Hashtable configuracaoUnlock = new Hashtable(){
		{"English", new Hashtable(){{"tema1", "0"}, {"tema2", "3"}, {"tema3", "3"}, {"tema4", "3"}, {"tema5", "3"}, {"tema6", "5000"}}},
		{"Spanish", new Hashtable(){{"tema1", "0"}, {"tema2", "3"}, {"tema3", "3"}, {"tema4", "3"}, {"tema5", "3"}, {"tema6", "5000"}}}
	};

	public bool tentouPublicar = false;

	/// <summary>
	/// Word length for each of the ten phases, one row per theme. For example, English theme 1,
	/// phase 10 asks for five 11-letter words. Every length must be between 3 and 12, and its
	/// bucket must hold at least five words.
	/// </summary>
	private List<int[]> configuracaoFasesPorTemaEnglish = new List<int[]>(){
		new int[]{4, 5, 6, 7, 8, 8, 8, 9, 10, 11},
		new int[]{4, 5, 6, 7, 8, 9, 9, 10, 10, 12},
		new int[]{4, 5, 6, 7, 8, 9, 9, 10, 10, 12},
		new int[]{4, 5, 6, 7, 8, 9, 9, 10, 10, 10},
		new int[]{4, 5, 6, 7, 8, 8, 9, 9, 10, 10}
	};
	private List<int[]> configuracaoFasesPorTemaSpanish = new List<int[]>(){
		new int[]{4, 5, 6, 7, 8, 9, 9, 10, 11, 12},
		new int[]{4, 5, 6, 7, 8, 9, 9, 10, 11, 11},
		new int[]{4, 5, 6, 7, 8, 8, 8, 8, 9, 9},
		new int[]{4, 5, 6, 7, 8, 9, 9, 10, 11, 12},
		new int[]{4, 5, 6, 7, 8, 9, 9, 10, 11, 12}
	};

	/// <summary>
	/// Indices into conquistasValores for the three challenges shown this run; GanhaConquista sets
	/// a completed one to 1000 so it cannot match again.
	/// </summary>
	private int conquista1, conquista2, conquista3;

	public List<string[]> todosRanking = new List<string[]>();
	public List<string[]> playerPosition = new List<string[]>();

	/// <summary>
	/// Challenge definitions. "type" selects the branch in TestaConquistas, "numA" is the target
	/// count, and "sprite" is the icon name; the same name with "2" appended is the completed icon.
	/// </summary>
	public static Hashtable[] conquistasValores = new Hashtable[]{
		new Hashtable(){{"nome", "Chegue ao lvl 5"}, {"sprite", "chegue-ao-level-X"}, {"type", "cheguelvl"}, {"numA", 5}},
		new Hashtable(){{"nome", "Forme 10 palavras"}, {"sprite", "crie-x-palavras-com-x-letras"}, {"type", "criepalavras"}, {"numA", 10}},
		new Hashtable(){{"nome", "Estoure 10 Bolhas"}, {"sprite", "estoure-x-bolhas"}, {"type", "estoure"}, {"numA", 10}},
		new Hashtable(){{"nome", "Ganhe 3 estrelas"}, {"sprite", "estrelas"}, {"type", "estrelas"}, {"numA", 3}},
		new Hashtable(){{"nome", "Forme 50 palavras"}, {"sprite", "crie-x-palavras-com-x-letras"}, {"type", "criepalavras2"}, {"numA", 20}},
		new Hashtable(){{"nome", "Forme 20 palavras"}, {"sprite", "faça-x-palavras"}, {"type", "criepalavras3"}, {"numA", 20}},
		new Hashtable(){{"nome", "Marque 100 pontos"}, {"sprite", "faça-x-pontos"}, {"type", "pontos"}, {"numA", 100}},
		new Hashtable(){{"nome", "Use a letra A 15 vezes"}, {"sprite", "use-a-letra-y-x-vezes"}, {"type", "letra"}, {"numA", 15}},
		new Hashtable(){{"nome", "Use 10 bolhas de tempo"}, {"sprite", "use-x-bolhas-de-tempo"}, {"type", "bolhastempo"}, {"numA", 10}},
		new Hashtable(){{"nome", "Jogue 10 vezes"}, {"sprite", "jogue-x-vezes"}, {"type", "jogue"}, {"numA", 10}}
	};

	/// <summary>
	/// Per-run progress counters for challenge types, advanced in TestaConquistas; resetConquistas
	/// zeroes all but cheguelvl, which is never written.
	/// </summary>
	private int cheguelvl;
	private int criepalavras;
	private int criepalavras2;
	private int criepalavras3;
	private int estoure;
	private int letraA;
	private int bolhastempo;

	private string FLURRY_API = "YOUR_FLURRY_API_KEY";

	/// <summary>
	/// Event names sent to the analytics session; every Eventos value has an entry, so the lookup
	/// in RegistrarEvento does not throw.
	/// </summary>
	public Dictionary<Eventos, string> _eventos = new Dictionary<Eventos, string>(){
		{Eventos.AbrirJogo, "AbrirJogo"},
		{Eventos.Ranking, "Ranking"},
		{Eventos.Conquistas, "Conquistas"},
		{Eventos.English, "English"},
		{Eventos.Spanish, "Spanish"},
		{Eventos.Jogo, "Jogo"},
		{Eventos.GameOver, "GameOver"},
		{Eventos.Inicial, "Inicial"},
		{Eventos.Tema, "Tema"}
	};

	/// <summary>
	/// Init of the social SDK runs only once per process, tracked by Est.faceInit, so reloading the
	/// scene does not re-init.
	/// </summary>
	private void Awake() {
		if(!Est.faceInit)
			FB.Init(OnInitComplete,OnHideUnity);
		btFace = GameObject.Find("btFace");
		// Resets run flags and publishes this instance through Est.main before any other script's
		// Start can read it.
		Est.jogoEmAndamento = false;
		Est.faseAtual = 1;
		palavrasNaTela = new List<string>();
		Est.main = this;
		boxMenuPrincipal = GameObject.Find("boxMenuPrincipal");
		telaTema = GameObject.Find("telaTema");
		imgBoxImg = GameObject.Find("imgBoxImg").GetComponent<tk2dSprite>();
		fundoFase = GameObject.Find("fundoFase");
		Est.txtPalavraSendoDigitada = GameObject.Find("txtPalavraSendoDigitada").GetComponent<tk2dTextMesh>();
		Est.txtPalavraAMontar = GameObject.Find("txtPalavrasAMontar").GetComponent<tk2dTextMesh>();
		Est.plcBubbles = GameObject.Find("containerBolhas");
		plcFase = GameObject.Find("plcFase").GetComponent<tk2dSprite>();
		plcAvisoTema = GameObject.Find("plcAvisoTema").GetComponent<tk2dSprite>();
		plcBoxFase = GameObject.Find("plcBoxFase").GetComponent<tk2dSprite>();
		tituloObj = GameObject.Find("tituloObj").GetComponent<tk2dSprite>();
		tituloPontos = GameObject.Find("tituloPontos").GetComponent<tk2dSprite>();
		imgRecorde = GameObject.Find("imgRecorde").GetComponent<tk2dSprite>();
		
		// The overlay used for phase, pause and score panels starts hidden.
		fundoFase.SetActive(false);
		
		Est.mainAudioSource = GetComponent<AudioSource> ();
		Est.FXAudioSource = GameObject.Find ("sonsFX").GetComponent<AudioSource>();
		Est.BolhaFXAudioSource = GameObject.Find ("sonsBolhaFX").GetComponent<AudioSource>();
		Est.somAlertaTempo = (AudioClip) Resources.Load ("5segundos", typeof(AudioClip));
		Est.somBolhaEstourando = (AudioClip) Resources.Load ("bolha estourando", typeof(AudioClip));
		Est.somGameOver = (AudioClip) Resources.Load ("bubble_game_ove", typeof(AudioClip));
		Est.somEstrela = (AudioClip) Resources.Load ("estrela2", typeof(AudioClip));
		Est.somSelecionaBolha = (AudioClip) Resources.Load ("click_bolha_notamusical", typeof(AudioClip));
		Est.somProximaFase = (AudioClip) Resources.Load ("passagem_fase", typeof(AudioClip));
		Est.somInicioFase = (AudioClip) Resources.Load ("bolhas_estourando_muitas_junt2", typeof(AudioClip));
		Est.somPalavraCompleta = (AudioClip) Resources.Load ("palavra_completa3", typeof(AudioClip));
		Est.somLetraErrada = (AudioClip) Resources.Load ("letra_errada", typeof(AudioClip));
		
		// Every clip in each resource folder is loaded and cast into an array; the array order
		// follows what Resources.LoadAll returns.
		Est.somAlfabetoEnglish = System.Array.ConvertAll<UnityEngine.Object, AudioClip>(Resources.LoadAll ("feminino_ingles", typeof(AudioClip)), o=>(AudioClip)o);
		Est.somAlfabetoSpanish = System.Array.ConvertAll<UnityEngine.Object, AudioClip>(Resources.LoadAll ("feminino_espanhol", typeof(AudioClip)), o=>(AudioClip)o);
		Est.somAjuda = (AudioClip) Resources.Load ("click_bolha_notamusical", typeof(AudioClip));

		Est.txtDadosDefault = (TextAsset) Resources.Load ("dados", typeof(TextAsset));
		Est.somMenu = (AudioClip) Resources.Load ("trilhas_novas/mp3/Abertura", typeof(AudioClip));
		Est.somTemas[0] = (AudioClip) Resources.Load ("trilhas_novas/mp3/Fazenda", typeof(AudioClip));
		Est.somTemas[1] = (AudioClip) Resources.Load ("trilhas_novas/mp3/rua", typeof(AudioClip));
		Est.somTemas[2] = (AudioClip) Resources.Load ("trilhas_novas/mp3/casa", typeof(AudioClip));
		Est.somTemas[3] = (AudioClip) Resources.Load ("trilhas_novas/mp3/escola", typeof(AudioClip));
		Est.somTemas[4] = (AudioClip) Resources.Load ("trilhas_novas/mp3/aeroporto_loop", typeof(AudioClip));
		
		// Progress is a JSON dictionary keyed by language. Each value is a list of theme records
		// with id, level and pontos. On first launch the bundled default is copied and saved right
		// away.
		var dadosDefault = Json.Deserialize(Est.txtDadosDefault.text) as Dictionary<string, object>;
		var dados = PlayerPrefs.GetString("dados");
		if(string.IsNullOrEmpty(dados)) {
			Est.dados = dadosDefault;
			salvaDados();
		} else {
			Est.dados = Json.Deserialize(dados) as Dictionary<string, object>;
		}
		// The button shows the logged-in sprite when a stored id longer than one character exists.
		if(PlayerPrefs.GetString("idFacebook", "").Length > 1){
			GameObject.Find("btFace").GetComponent<tk2dSprite>().SetSprite("BTN-facebook_out");
		}else{
			GameObject.Find("btFace").GetComponent<tk2dSprite>().SetSprite("BTN-facebook");
		}
	}

	/// <summary>
	/// Clears every stored profile field, including the server id, so Start and GameOver treat the
	/// player as anonymous afterwards.
	/// </summary>
	public void DeslogarFacebook(){
		Debug.LogWarning("deslogar");
		PlayerPrefs.SetString("idFacebook","");
		PlayerPrefs.SetString("emailFacebook","");
		PlayerPrefs.SetString("nomeFacebook","");
		PlayerPrefs.SetInt("id",0);
		GameObject.Find("btFace").GetComponent<tk2dSprite>().SetSprite("BTN-facebook");
		FB.Logout();
	}
	
	private void OnInitComplete(){
		Est.faceInit = true;
	}
	
	/// <summary>
	/// Does nothing until OnInitComplete has set Est.faceInit.
	/// </summary>
	public void ConectarFace(){
		if(!Est.faceInit)return;
		FB.Login("", LoginCallback);
	}
	
	/// <summary>
	/// On a login error the pending share request is dropped. On success the profile is fetched and
	/// handled in CallbackNome.
	/// </summary>
	void LoginCallback(FBResult result) {
		if (result.Error != null){
			tentouPublicar = false;
		}else{
			if (FB.IsLoggedIn) {
				FB.API("me",Facebook.HttpMethod.GET,CallbackNome);
			}
		}
	}
	
	/// <summary>
	/// Stores id, name and email (or "privado" when the profile has no email). It then either
	/// finishes a share that started login or registers the player with the game server.
	/// </summary>
	void CallbackNome(FBResult result){
		
		if(!string.IsNullOrEmpty(result.Error)) {
			Debug.Log("CallbackNome Error Response:" + result.Error);
			return;
		}
		var dict = Json.Deserialize(result.Text.Trim()) as Dictionary<string, object>;
		PlayerPrefs.SetString("idFacebook",dict["id"].ToString());
		if(dict.ContainsKey("email")){
			PlayerPrefs.SetString("emailFacebook",dict["email"].ToString());
		}else{
			PlayerPrefs.SetString("emailFacebook","privado");
		}
		PlayerPrefs.SetString("nomeFacebook",dict["name"].ToString());
		Debug.Log("CallbackNome nomeFacebook:" + dict["name"].ToString());

		Est.faceMe = true;
		Debug.LogWarning("tentouPublicar "+tentouPublicar);
		// tentouPublicar is set by ShareFacebook before it calls ConectarFace, so a login started
		// from sharing resumes the share here.
		if(tentouPublicar){
			ShareFacebook();
		}else{
			//pegar dados enviar para servidor;
			Est.server.Send(new Pedidos.Conectar<string, string, string>(
				PlayerPrefs.GetString("idFacebook"), PlayerPrefs.GetString("emailFacebook"), PlayerPrefs.GetString("nomeFacebook")),  
				(string resp) => { 
					// The server reply is parsed as the numeric player id; a non-numeric reply
					// makes int.Parse throw inside this callback.
					Debug.LogWarning("ConectarFacebook : "+resp);
					PlayerPrefs.SetInt("id",int.Parse(resp));
					GameObject.Find("btFace").GetComponent<tk2dSprite>().SetSprite("BTN-facebook_out");
				}
			);
		}
	}
	
	/// <summary>
	/// Marks a share as pending first, so that a login triggered below comes back through
	/// CallbackNome and ends here again.
	/// </summary>
	public void ShareFacebook(){
		Debug.LogWarning("ShareFacebook "+Est.faceMe);
		tentouPublicar = true;
		if(Est.faceMe){
			//pegar dados enviar para servidor;
			Est.server.Send(new Pedidos.Compartilhar<string>("wordbubbles"),  (string resp) => {
					var dict = Json.Deserialize(resp.Trim()) as Dictionary<string, object>;
					string link = dict["link"].ToString();
					FB.Feed("", link, dict["linkName"].ToString(),dict["linkCaption"].ToString(), dict["linkDescription"].ToString().Replace("[@@@]",Est.pontos.ToString()), dict["picture"].ToString(), "", "", "", "", null, LogCallbackShare);
				}
			);
		}else{
			ConectarFace();
		}
	}
	
	public void LogCallbackShare(FBResult response) {
		Debug.Log(response.Text);
	}
	
	private void OnHideUnity(bool isGameShown){
		Debug.Log("Is game showing? " + isGameShown);
    }
	
	/// <summary>
	/// Writes all of Est.dados back to PlayerPrefs as one JSON string; callers must run this after
	/// changing levels or points.
	/// </summary>
	public void salvaDados() {
		PlayerPrefs.SetString("dados", Json.Serialize(Est.dados));
	}
	
	/// <summary>
	/// Starts menu music on loop and opens the analytics session, tagging it with the server id
	/// when one is stored.
	/// </summary>
	private void Start() {
		if(PlayerPrefs.GetInt("id") > 0){
			btFace.GetComponent<tk2dSprite>().SetSprite("BTN-facebook_out");
		}

		DialogManager.Instance.SetLabel("Ok", "Cancelar", "Sair");


		if(PlayerPrefs.GetInt("inicioFacebook") == 0){
			PlayerPrefs.SetInt("inicioFacebook",1);
		}

		if(PlayerPrefs.GetInt("primeiraVez") == 0){
			PlayerPrefs.SetInt("primeiraVez", 1);
		}

		Est.mainAudioSource.Stop();
		Est.mainAudioSource.loop = true;
		Est.mainAudioSource.clip = Est.somMenu;
		Est.mainAudioSource.Play();

		FlurryAgent.Instance.onStartSession(FLURRY_API);
		
		if(PlayerPrefs.GetInt("id") != 0){
			FlurryAgent.Instance.setUserID(""+PlayerPrefs.GetInt("id"));
		}
		
		RegistrarEvento(Eventos.AbrirJogo);
	}
	
	/// <summary>
	/// When the app is minimized, the menu flag is forced on rather than toggled. In both cases,
	/// during a run the pause panel opens or closes depending on Est.paused.
	/// </summary>
	public void GerenciarPause(bool minimizandoApp = false) {
		if (minimizandoApp) {
			if(!Est.menuAberto) Est.menuAberto = !Est.menuAberto;
		} else {
			Est.menuAberto = !Est.menuAberto;
		}

		if (Est.jogoEmAndamento) {
			if (Est.paused) {
				fecharTelaPause();
			} else {
				abrirTelaPause();
			}
		}
	}
	
	/// <summary>
	/// Fills the three challenge slots with icon and label from conquistasValores.
	/// </summary>
	void setDesafios(int i1, int i2, int i3){
		iconeObj1.GetComponent<tk2dSprite>().SetSprite(conquistasValores[i1]["sprite"].ToString());
		iconeObj2.GetComponent<tk2dSprite>().SetSprite(conquistasValores[i2]["sprite"].ToString());
		iconeObj3.GetComponent<tk2dSprite>().SetSprite(conquistasValores[i3]["sprite"].ToString());
		txtObj1.GetComponent<tk2dTextMesh>().text = conquistasValores[i1]["nome"].ToString();
		txtObj2.GetComponent<tk2dTextMesh>().text = conquistasValores[i2]["nome"].ToString();
		txtObj3.GetComponent<tk2dTextMesh>().text = conquistasValores[i3]["nome"].ToString();
	}
	
	/// <summary>
	/// Guards StartGame against a second call until GameOver or showtema clears it.
	/// </summary>
	bool started = false;
	public void StartGame() {
		if(started)return;
		started = true;
		btFace.SetActive(false);
		resetConquistas();
		var pause = GameObject.Find("btPause");
		pause.collider.enabled = true;
		pause.renderer.enabled = true;
		RegistrarEvento(Eventos.Jogo);
		// Random.Range with ints excludes the upper bound, so these picks fall in 0 to 8 of the
		// ten entries. A clash with an earlier pick is re-rolled only once.
		conquista1 = Random.Range(0,conquistasValores.Length-1);
		conquista2 = Random.Range(0,conquistasValores.Length-1);
		if(conquista2 == conquista1)conquista2 = Random.Range(0,conquistasValores.Length-1);
		conquista3 = Random.Range(0,conquistasValores.Length-1);
		if(conquista3 == conquista1 || conquista3 == conquista2)conquista3 = Random.Range(0,conquistasValores.Length-1);
		setDesafios(conquista1,conquista2,conquista3);
		
    	Est.mainAudioSource.Stop();

    	Est.mainAudioSource.loop = true;
    	// numTemaAtual is 1-based, so theme 1 plays somTemas[0].
    	Est.mainAudioSource.clip = Est.somTemas[Est.numTemaAtual - 1];

		Est.mainAudioSource.Play();
		
		if (Est.menuAberto) GerenciarPause(false);
		
		estrela1 = estrela2 = estrela3 = false;
		
		ajudaAtiva = false;
		
		letrasExplodidas = 0;
		
		bombasNaTela = new List<Bubble>();
		
		selectedBubbles = new List<Bubble>();
		
		palavrasSeparadasPorLength = new List<string>[13];
		palavrasAProcurar = new List<string>();
		letrasNaTela = new List<char>();
		
		Est.FXAudioSource.PlayOneShot(Est.somInicioFase);
		
		
		Est.jogoEmAndamento = true;
		Est.faseAtual = 1;
		setText("txtNumFase",Est.faseAtual.ToString());
		countAcerto = 0;
		Est.pontos = 0;
		setText("pontosT",Est.pontos.ToString());
		
		indiceLetraAtual = 0;
		indiceUltimaPalavra = 0;

		GameObject.Find("telaInicial").transform.position = new Vector3(5000f, 0f, 0f);
		GameObject.Find("telaGame").transform.position = new Vector3(0f, 0f, 0f);
		Est.txtPalavraAMontar.text = "";
		palavraSendoDigitada = "";
		Est.tempoRestante = tempoOficial; //em segundos
		palavrasNaTela = new List<string>();
		// Any language other than "English" uses the Spanish phase table.
		if(linguaAtual == "English")configuracaoFases = configuracaoFasesPorTemaEnglish[Est.numTemaAtual - 1];
		else configuracaoFases = configuracaoFasesPorTemaSpanish[Est.numTemaAtual - 1];
		
		for (var i = 0; i < 1; i++) {
			temaOriginal[i] = (TextAsset) Resources.Load (linguaAtual +"_"+ Est.temaAtual, typeof(TextAsset));
		}
		
		for (int k = 0; k < palavrasSeparadasPorLength.Length; k++) {
			palavrasSeparadasPorLength[k] = new List<string>();
		}
		// Splitting on both characters of the platform newline yields empty entries between "\r"
		// and "\n" on Windows; the length filter below removes them along with very short words.
		temaNormalizado = temaOriginal[0].text.ToLower().Split(System.Environment.NewLine.ToCharArray(),System.StringSplitOptions.None).ToList();
		// Walks backwards so RemoveAt does not skip the next entry. Kept words go into the bucket
		// matching their length, e.g. "horse" into palavrasSeparadasPorLength[5].
		for (int j = temaNormalizado.Count - 1; j >= 0; j--) {
			temaNormalizado[j] = temaNormalizado[j].Trim().Replace(" ","");
			if (temaNormalizado[j].Length >= 13 || temaNormalizado[j].Length <= 2) {
				temaNormalizado.RemoveAt(j);
			} else {
				palavrasSeparadasPorLength[temaNormalizado[j].Length].Add(temaNormalizado[j]);
			}
		}
		for (int i = 0; i < palavrasSeparadasPorLength.Length; i++) {
			Shuffle<string>(palavrasSeparadasPorLength[i]);
		}
		
		// For each of the ten phases, takes the last five words (indices 4 down to 0) of the
		// shuffled bucket for that phase's length. It removes them so no word repeats, and queues
		// their letters in word order. With English theme 1, phase 1 queues five 4-letter words
		// and 20 letters.
		for (int i = 0; i < configuracaoFases.Length; i++) {
			for (int j = 4; j >= 0; j--) {
				palavrasAProcurar.Add(palavrasSeparadasPorLength[configuracaoFases[i]][j]);
				char[] letrasPalavra = palavrasSeparadasPorLength[configuracaoFases[i]][j].ToCharArray();
				palavrasSeparadasPorLength[configuracaoFases[i]].RemoveAt(j);
				for (int p = 0; p < letrasPalavra.Length; p++) {
					letrasNaTela.Add(letrasPalavra[p]);
				}
			}
		}
		
		// Places up to 49 letters as a 7 by 7 grid falling from above; the first phase needs fewer
		// letters, so the next phases' letters are already on screen.
		insereNovasBubbles(49);
		
		insereNovasPalavras(5);
		reorganizaPalavrasAMontar();
		
		Est.paused = false;
		GameObject.Find("boxRelogio").GetComponentInChildren<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
		TestaConquistasTipo("jogue");
		Est.currentTela = "game";
	}
	
	/// <summary>
	/// Shows the next numpalavras target words. When fewer remain, it sets the clock to zero
	/// instead, so the next Update ends the run through GameOver; with 50 queued words this happens
	/// when a phase past the tenth is reached.
	/// </summary>
	public void insereNovasPalavras(int numpalavras) {
		int limiteInsercao = indiceUltimaPalavra + numpalavras;
		if (limiteInsercao > palavrasAProcurar.Count) {
			Est.tempoRestante = 0;
			return;
		}
		for (int i = indiceUltimaPalavra; i < limiteInsercao; i++) {
			palavrasNaTela.Add(palavrasAProcurar[i]);
		}
		indiceUltimaPalavra += numpalavras;
	}
	
	/// <summary>
	/// Each bomb carries a letter picked at random from the words still listed. It spawns at (180,
	/// 0) showing a count of "3", and starts 0.03 s after the previous one.
	/// </summary>
	public void insereBomba(int numbolhas) {
		for (int i = 0; i < numbolhas; i++) {
			List<char> letrasPalavraTela = new List<char>();
			char letra = '_';
			for (int j = 0; j < palavrasNaTela.Count; j++) {
				if (palavrasNaTela[j] != "123") {
					letrasPalavraTela.AddRange(palavrasNaTela[j].ToCharArray());
				}
			}
			int numRng = Random.Range(0, letrasPalavraTela.Count);
			letra = letrasPalavraTela[numRng];
			
			GameObject novaBubble = (GameObject) Instantiate(bubble, new Vector3(180f, 0f, 50f), Quaternion.identity);
			novaBubble.transform.parent = Est.plcBubbles.transform;
			novaBubble.transform.localScale = Random.Range(0.9f, 0.9f) * Vector3.one;
			novaBubble.transform.FindChild("bonus").GetComponent<tk2dSprite>().SetSprite("bomba");
			novaBubble.transform.FindChild("letra").GetComponent<tk2dSprite>().SetSprite(letra.ToString().ToUpper());
			novaBubble.transform.FindChild("txtBomba").GetComponent<tk2dTextMesh>().text = "3";
			novaBubble.name = "bubble_" + letra.ToString();
			bombasNaTela.Add(novaBubble.GetComponent<Bubble>());
			setTimeout(()=>{novaBubble.GetComponent<Bubble>().StartBubbleBomba();},i * 0.03f);
		}
	}
	
	/// <summary>
	/// indice selects the theme record in the saved list for the current language; returns whether
	/// its level meets the unlock threshold of tema.
	/// </summary>
	public bool possoJogar(string tema, int indice){
		var temad = (Est.dados[linguaAtual] as List<object>)[indice] as Dictionary<string, object>;
		if(int.Parse(temad["level"].ToString()) >= int.Parse((configuracaoUnlock[linguaAtual] as Hashtable)[tema].ToString())){
			return true;
		}
		return false;
	}
  
	//metodos de navegacao
	
	public void btrankVoltar(){
		gameObject.SendMessage("hidetelaRanking","");
		setTimeout(()=>{
			RegistrarEvento(Eventos.Inicial);
			showAnimation("telInicial","");
		},1f);
	}
    /// <summary>
    /// Records the screen as current, which Update uses for the back key, then invokes the method
    /// of that name on this GameObject's components.
    /// </summary>
    public void showAnimation(string  str, string nada){
		Est.currentTela = str;
		gameObject.SendMessage(str,nada);
    }
   public void btTrofeu(){
		gameObject.SendMessage("hidetelInicial","");
		setTimeout(()=>{
			RegistrarEvento(Eventos.Conquistas);
			showAnimation("telatrofeus","");
		},1f);
    }
	
	public void btVoltarTelaTema() {
    	gameObject.SendMessage("hidetelatema","");
		setTimeout(()=>{
			RegistrarEvento(Eventos.Inicial);
			showAnimation("telInicial","");
		},1f);
	}
	public void btVoltarTrofeu(){
    	gameObject.SendMessage("hidetelatrofeus","");
		setTimeout(()=>{
			RegistrarEvento(Eventos.Inicial);
				showAnimation("telInicial","");
		},1f);
	}
	
	public void btRanking(){
		gameObject.SendMessage("hidetelInicial","");
		setTimeout(()=>{
			RegistrarEvento(Eventos.Ranking);
			showAnimation("telaRanking","");
		},1f);
	}
	
    /// <summary>
    /// flag is the language key and is also used as a sprite name prefix for the flags and
    /// language-specific titles.
    /// </summary>
    public void MostraSelecaoTema(string flag) {
    	linguaAtual = flag;
		gameObject.SendMessage("hidetelInicial","");
		setTimeout(()=>{
			RegistrarEvento(Eventos.Tema);
			showAnimation("telatema","");
		},1f);
		GameObject.Find("flagL1").GetComponent<tk2dSprite>().SetSprite(flag);
		GameObject.Find("flagL2").GetComponent<tk2dSprite>().SetSprite(flag);
		GameObject.Find("imgTituloLista").GetComponent<tk2dSprite>().SetSprite("titulo"+flag);
		plcFase.SetSprite(linguaAtual+"_Fase");
		plcAvisoTema.SetSprite(linguaAtual+"_NovoTema");
		plcBoxFase.SetSprite(linguaAtual+"_boxFase");
    	tituloObj.SetSprite(linguaAtual+"_Objetivos");
    	tituloPontos.SetSprite(linguaAtual+"_Pontos");

		refreshTelaTema();
    }
	
	public void hidetema(){
		gameObject.SendMessage("hidetelatema");
	}
	
	/// <summary>
	/// Clears the StartGame guard so a new run can begin from the theme screen.
	/// </summary>
	public void showtema(){
		started = false;
		btFace.SetActive(true);
		showAnimation("telatema","");
	}
	
    /// <summary>
    /// Theme 1 is always unlocked. Each saved record decides whether the following theme is locked,
    /// e.g. record tema2 with level 4 unlocks tema3 (threshold 3). The loop stops at the tema5
    /// record, so only tema2 to tema5 are ever locked.
    /// </summary>
    public void refreshTelaTema() {
		
		GameObject.Find("bt_tema1").transform.FindChild("trancado").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
		for (int i = 1; i < 6; i++) {
			GameObject.Find("bt_tema" + (i)).transform.FindChild("tema").GetComponent<tk2dSprite>().SetSprite(linguaAtual+"_" + (i));
		}
		
		foreach (object o in (Est.dados[linguaAtual] as List<object>)) {
			var temad = o as Dictionary<string, object>;
			if(temad["id"].ToString() == "tema5")return;
			// Strips "tema" from the id and adds one: "tema3" becomes "tema4".
			string idTema = "tema" + (int.Parse(temad["id"].ToString().Split(new string[] { "tema" }, System.StringSplitOptions.RemoveEmptyEntries)[0]) + 1).ToString();
			string qualMinimo = (configuracaoUnlock[linguaAtual] as Hashtable)[idTema].ToString();
			if (int.Parse(temad["level"].ToString()) >= int.Parse(qualMinimo)) {
				GameObject.Find("bt_" + idTema).transform.FindChild("trancado").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
			} else {
				GameObject.Find("bt_" + idTema).transform.FindChild("trancado").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
			}
		}
    }
	
	/// <summary>
	/// Letters are inserted at the read cursor, so the next insereNovasBubbles call puts them back
	/// on screen before any new letters.
	/// </summary>
	public void devolveLetrasExplodidas(char[] letras) {
		letrasExplodidas++;
		letrasNaTela.InsertRange(indiceLetraAtual, letras);
	}
	
	/// <summary>
	/// deCima places bubbles above the play area, and novasBubbles scatters them at random x with a
	/// 0.3 s stagger; without deCima they all spawn at (180, 0). The selected letters are shuffled
	/// so word order is not visible.
	/// </summary>
	public void insereNovasBubbles(int numbolhas, bool deCima = true, bool novasBubbles = false) {
		int limiteInsercao = Mathf.Min(indiceLetraAtual + numbolhas, letrasNaTela.Count);
		
		List<char> letrasNaBubbles = new List<char>();
		for (int i = indiceLetraAtual; i < limiteInsercao; i++) {
			letrasNaBubbles.Add(letrasNaTela[i]);
		}
		Shuffle<char>(letrasNaBubbles);
		
		float bubblePosX;
		float bubblePosY = 1000f;
		for (int j = 0; j < letrasNaBubbles.Count; j++) {
			if (j == 0) {
				bubblePosY = 1000f;
			} else {
				// Every seventh bubble starts a new row 100 units lower.
				if (j % 7 == 0) bubblePosY = bubblePosY - 100f;
			}
			if (deCima) {
				if (novasBubbles) {
					bubblePosX = Random.Range(-70, 400);
					bubblePosY = 500f;
				} else {
					// Seven columns 80 units apart, with odd rows shifted 40 units. For j = 8:
					// column 1, row 1, so x = -70 + 80 + 40 = 50 and y = 900.
					bubblePosX = - 70f + ( j % 7 ) * 80f + ( (j / 7) % 2 ) * ( 40f );
				}
			} else {
				bubblePosX = 180f;
				bubblePosY = 0f;
			}

			GameObject novaBubble = (GameObject) Instantiate(bubble, new Vector3(bubblePosX, bubblePosY, 50f), Quaternion.identity);
			novaBubble.transform.parent = Est.plcBubbles.transform;
			novaBubble.transform.localScale = Random.Range(0.7f, 0.9f) * Vector3.one;
			novaBubble.transform.FindChild("letra").GetComponent<tk2dSprite>().SetSprite(letrasNaBubbles[j].ToString().ToUpper());
			// The letter is encoded in the name after an underscore; encontraBolha and
			// encontraBolhaDebug read it back by splitting on '_'.
			novaBubble.name = "bubble_" + letrasNaBubbles[j].ToString();
			setTimeout(()=>{novaBubble.GetComponent<Bubble>().StartBubble(deCima, novasBubbles);}, 0.05f + (j * ((novasBubbles)?0.3f:0f)) );
		}
		
		indiceLetraAtual += numbolhas;
	}
	
	/// <summary>
	/// Setting the timer to 0 delays the next automatic hint by the full 3 seconds.
	/// </summary>
	public void ContagemAjuda(){
		timerHelp = 0;
	}
	
	/// <summary>
	/// Rebuilds the list text from scratch, one lowercase word per line; solved slots show as
	/// "123".
	/// </summary>
	public void reorganizaPalavrasAMontar() {
		Est.txtPalavraAMontar.text = "";
		for (int i = 0; i < palavrasNaTela.Count; i++) {
			Est.txtPalavraAMontar.text += palavrasNaTela[i].ToLower() + "\n";
		}
	}
	
	/// <summary>
	/// The selection is cleared at once, but the typed text and bar sprite reset after one second,
	/// so the right or wrong bar stays visible meanwhile.
	/// </summary>
	public void limpaDigitacao() {
		setTimeout(()=>{
			imgBoxImg.SetSprite("barra-nome");
			palavraSendoDigitada = "";
			Est.txtPalavraSendoDigitada.text = palavraSendoDigitada;
		},1f);

		selectedBubbles.RemoveRange(0, selectedBubbles.Count);
	}
	
	/// <summary>
	/// Adds to the score. Any amount other than 1 also builds a bonus label that shows half the
	/// accumulated bonus; e.g. adicionaPontos(500) shows "+250" in green. Each call schedules a
	/// reset of the accumulator and label one second later.
	/// </summary>
	public void adicionaPontos(float pontos) {
		Color bonusColor = new Color(0.2f, 1f, 0f, 1f);
		Est.pontos += (int)pontos;
		setText("pontosT",Est.pontos.ToString() );
		string si = "+";
		setTimeout(()=>{tempPontosBonus = 0; setText("bonusPontosT", "");},1f);
		if(pontos != 1){
			tempPontosBonus += pontos;
			if (tempPontosBonus == 0) {
				return;
			}
			if (tempPontosBonus > 0) {
				si = "+";
			}
			// A negative total turns the label red and stores the absolute value back into the
			// accumulator.
			if (tempPontosBonus < 0) {
				si = "-";
				tempPontosBonus *= -1;
				bonusColor = new Color(1f, 0f, 0f, 1f);
			}
			setTextP("bonusPontosT", si + (tempPontosBonus * 0.5f).ToString(),bonusColor);
		}
	}
	
	/// <summary>
	/// Adds or removes seconds and shows the accumulated change for about one second;
	/// confirmaPalavra's -5 on a wrong word shows "-5" in red.
	/// </summary>
	public void adicionaTempo(float tempo) {
		Color bonusColor = new Color(0.2f, 1f, 0f, 1f);
		Est.tempoRestante += tempo;
		string si = "+";
		setTimeout(()=>{tempTempoBonus = 0; setText("bonusTempoT", "");},1f);
		if(tempo == 0)return;
		tempTempoBonus += tempo;
		if (tempTempoBonus == 0) {
			return;
		}
		if (tempTempoBonus > 0) {
			si = "+";
		}
		if (tempTempoBonus < 0) {
			si = "-";
			tempTempoBonus *= -1;
			bonusColor = new Color(1f, 0f, 0f, 1f);
		}
		setTextP("bonusTempoT", si + tempTempoBonus.ToString(), bonusColor);
	}
	
	/// <summary>
	/// With nothing typed, the hint targets the first letter of the first unsolved word. Otherwise
	/// it uses Est.proximaLetra as already set, which this class does not set.
	/// </summary>
	public void AjudaProximaBolha() {
		if (palavraSendoDigitada == "") {
			for (int i = 0; i < palavrasNaTela.Count; i++) {
				if (palavrasNaTela[i] != "123") {
					Est.proximaLetra = palavrasNaTela[i].ToCharArray()[0];
					encontraBolha();
					break;
				}
			}
		} else {
			encontraBolha();
		}
	}
	
	/// <summary>
	/// Selects the first unselected bubble carrying Est.proximaLetra directly, without blinking.
	/// </summary>
	void encontraBolhaDebug(){
		foreach (Transform b in Est.plcBubbles.transform) {
			if (b.name.Contains("bubble")) {
				if(b.GetComponent<Bubble>().selecionada){
					continue;
				}
				string e = b.name.Split(new char[1] {'_'})[1];
				if (e == Est.proximaLetra.ToString()) {
					b.GetComponent<Bubble>().MeSeleciona();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Only one hint runs at a time. The first unselected matching bubble blinks every 0.5 s
	/// through piscaBolha until paraAjuda stops it.
	/// </summary>
	void encontraBolha() {
		if(ajudaAtiva)return;
		foreach (Transform b in Est.plcBubbles.transform) {
			if (b.name.Contains("bubble")) {
				if(b.GetComponent<Bubble>().selecionada){
					continue;
				}
				string e = b.name.Split(new char[1] {'_'})[1];
				if (e == Est.proximaLetra.ToString()) {
					paraAjuda();
					bolhaHelp = b.GetComponent<Bubble>();
					ajudaAtiva = true;
					InvokeRepeating("piscaBolha",0.5f,0.5f);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Clears the flag even with no hinted bubble, then stops the blinking and drops the selection
	/// from the hinted bubble.
	/// </summary>
	public void paraAjuda(){
		ajudaAtiva = false;
		if(bolhaHelp == null)return;
		CancelInvoke("piscaBolha");
		bolhaHelp.piscapisca = false;
		bolhaHelp.RemoveSelecao();
		bolhaHelp = null;
	}
	
	/// <summary>
	/// Blinking is skipped while paused, but the repeating invoke keeps running.
	/// </summary>
	public void piscaBolha(){
		if(Est.paused)return;
		bolhaHelp.piscaBolha();
	}
	
	/// <summary>
	/// Compares the typed text with every listed word, walking backwards. If the same word is
	/// listed twice, both copies are struck out.
	/// </summary>
	public void confirmaPalavra() {
		bool palavraCorreta = false;
		for (int i = palavrasNaTela.Count - 1; i >= 0; i--) {
			if (palavraSendoDigitada == palavrasNaTela[i]) {
				removePalavraLista(i);
				palavraCorreta = true;
			}
		}
		
		// On success every selected bubble is removed and each one counts toward the
		// popped-bubbles challenge; on failure they are only deselected.
		for (int i = 0; i < selectedBubbles.Count; i++) {
			if (palavraCorreta) {
				selectedBubbles[i].MeRemove(false, false);
				TestaConquistasTipo("estoure");
			} else {
				selectedBubbles[i].RemoveSelecao();
			}
		}
		
		if (palavraCorreta) {
			countAcerto++;
			imgBoxImg.SetSprite("barra-nome-correto");
			Est.FXAudioSource.PlayOneShot(Est.somPalavraCompleta);
			TestaConquistasTipo("pontos");
			TestaConquistasTipo("criepalavras");
			TestaConquistasTipo("criepalavras2");
			TestaConquistasTipo("criepalavras3");
		} else {
			Est.FXAudioSource.PlayOneShot(Est.somLetraErrada);
			imgBoxImg.SetSprite("barra-nome-errado");
			adicionaTempo(-5);
		}
		limpaDigitacao();
		// The fifth correct word ends the phase. Otherwise the hint is stopped, and each bomb on
		// screen counts down once per confirmed attempt, right or wrong.
		if (countAcerto >= 5) {
			proximaFase();
		} else {
			paraAjuda();
			for (int i = bombasNaTela.Count - 1; i >= 0; i--) {
				bombasNaTela[i].decresceBomba();
			}
		}
	}
	
	public void limpaBombas() {
		bombasNaTela.Clear();
	}
	
	/// <summary>
	/// Only the record of the current theme changes. When the stored level is below the phase
	/// reached, it is raised, and the stored points are raised if the run scored more. Returns true
	/// when the stored level was already at or above this phase. The list is rebuilt, stored and
	/// saved to PlayerPrefs.
	/// </summary>
	public bool atualizaPontos(){
		bool passouFase = false;
		List<object> lDados = new List<object>();
		foreach (object o in (Est.dados[linguaAtual] as List<object>)) {
			var temad = o as Dictionary<string, object>;
			if (temad["id"].ToString() == Est.temaAtual) {
				if (int.Parse(temad["level"].ToString()) >= Est.faseAtual)passouFase = true;
				if (int.Parse(temad["level"].ToString()) < Est.faseAtual) {
					if (int.Parse(temad["pontos"].ToString()) < Est.pontos) temad["pontos"] = Est.pontos;
					temad["level"] = Est.faseAtual;
				}
			}
			lDados.Add(temad);
		}
		Est.dados[linguaAtual] = lDados;
		salvaDados();
		return passouFase;
	}
	
	/// <summary>
	/// Pauses play, advances the phase, and saves progress. After an optional 1.5 s unlock notice
	/// and the 2.5 s phase banner, it swaps in the next five words and resumes.
	/// </summary>
	public void proximaFase() {
		GameObject pause = GameObject.Find("btPause");
		if(pause != null){
			pause.SetActive(false);
		}

		setTimeout(()=>{
			for (int i = bombasNaTela.Count - 1; i >= 0; i--) {
				bombasNaTela[i].MeRemove(false, false);
			}
		},1f);
		Est.paused = true;
		Est.FXAudioSource.PlayOneShot(Est.somProximaFase);
		Est.faseAtual++;
		setText("txtNumFase",Est.faseAtual.ToString());
		countAcerto = 0;
		fundoFase.SetActive(true);
		
		float tempoEspera = 0.0f;
		string temaId = "tema" + (Est.numTemaAtual+1).ToString();
		string faseUnlock = (configuracaoUnlock[linguaAtual] as Hashtable)[temaId].ToString();
		var passouFase = atualizaPontos();
		// The notice plays only when this phase exactly equals the next theme's threshold and the
		// player had not reached it before; e.g. first reaching phase 3 in theme 1 announces theme
		// 2.
		if (faseUnlock == Est.faseAtual.ToString() && !passouFase) {
			tempoEspera = 1.5f;
			fundoFase.transform.FindChild("plcAvisoTema").animation["AvisoTema"].time = 0f;
			fundoFase.transform.FindChild("plcAvisoTema").animation.Play("AvisoTema");
		}
		setTimeout(()=>{
			Est.main.TestaConquistasTipo("cheguelvl");
			setText("txtFase",Est.faseAtual.ToString());
			fundoFase.transform.FindChild("plcFase").animation["Fase"].time = 0f;
			fundoFase.transform.FindChild("plcFase").animation.Play("Fase");
			
			setTimeout(()=>{
				// Removes indices 4 to 0, which assumes exactly five listed entries, and resets
				// the strike-through bars before the new words arrive.
				for (int i = 4; i >= 0; i--) {
					string gRisco = "risco" + i;
					palavrasNaTela.RemoveAt(i);
					GameObject.Find(gRisco).animation["risco"].time = 0f;
					GameObject.Find(gRisco).transform.localScale = new Vector3(0f, 1f, 1f);
					GameObject.Find(gRisco).transform.FindChild("indOK").localScale = new Vector3(0f, 1f, 1f);
				}
				
				insereNovasPalavras(5);
				reorganizaPalavrasAMontar();
				
				Est.paused = false;
				fundoFase.SetActive(false);
				// Restarts the hint delay at 8 seconds for the new phase.
				timerHelp = -5;
				if(pause != null){
					pause.SetActive(true);
				}
			},2.5f);
			
		},tempoEspera);
	}
	
	/// <summary>
	/// Strikes out the word's row and marks it with the sentinel "123" instead of removing it, so
	/// indices stay stable. After 1.5 s it drops as many new letters as the word had, staggered
	/// from above.
	/// </summary>
	public void removePalavraLista(int indice) {
		string gRisco = "risco" + indice;
		GameObject.Find(gRisco).animation.Play("risco");
		setTimeout(()=>{GameObject.Find(gRisco).transform.FindChild("indOK").localScale = new Vector3(1f, 1f, 1f);},0.5f);
		
		var palavraDigitada = palavrasNaTela[indice];
		palavrasNaTela[indice] = "123";
		setTimeout(()=>{insereNovasBubbles(palavraDigitada.Length, true, true);}, 1.5f);
	}
	
	/// <summary>
	/// Appends to the raw typed text; only the display is lowercased, so the comparison in
	/// confirmaPalavra uses the letters exactly as passed in.
	/// </summary>
	public void digitaLetra(string letra) {
		palavraSendoDigitada += letra;
		Est.txtPalavraSendoDigitada.text = palavraSendoDigitada.ToLower();
	}
	
	/// <summary>
	/// Invoked every second once five seconds or fewer remain. If time rises above five again, it
	/// cancels itself and restores the clock color.
	/// </summary>
	void somAlerta(){
		if(Est.paused)return;
		if (Est.tempoRestante <= 5f) {
			Est.FXAudioSource.PlayOneShot(Est.somAlertaTempo);
		} else {
			comecouAlerta = false;
			CancelInvoke("somAlerta");
			GameObject.Find("boxRelogio").GetComponentInChildren<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
		}
	}
	
	/// <summary>
	/// Counts down by frame time. In the last five seconds the clock flashes: fator = cos(t * 6π) /
	/// 2 + 1/2 cycles three times a second, moving green and blue between 0.45 and 1.45.
	/// </summary>
	void atualizaRelogio(){
		Est.tempoRestante -= Time.deltaTime;
		if(Est.tempoRestante <= 5f){
			float fator = Mathf.Cos(Est.tempoRestante * Mathf.PI * 6f) * 0.5f + 0.5f;
			GameObject.Find("boxRelogio").GetComponentInChildren<tk2dSprite>().color = new Color(1f, 0.45f + fator, 0.45f + fator, 1f);
			if (!comecouAlerta) {
				comecouAlerta = true;
				InvokeRepeating("somAlerta",0f, 1.0f);
			}
		}
		if (Est.tempoRestante <= 0) {
			GameOver();
			return;
		}
		// For 125.7 seconds: min = 2, seg = 5, shown as "2:05".
		int min = Mathf.FloorToInt(Est.tempoRestante / 60);
		int seg = Mathf.FloorToInt(Est.tempoRestante - min * 60);
		string minS = "" + min;
		string segS = ((seg < 10)?"0":"") + seg;
		setText("tempoT",minS+":"+segS);
	}

	/// <summary>
	/// Escape pauses during a run, asks to quit on the start screen, and otherwise hides the
	/// current screen and returns to the start screen after one second. Everything below runs only
	/// during an unpaused run.
	/// </summary>
	void Update() {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(Est.currentTela == "game"){
				GerenciarPause();
			}else{
				if(Est.currentTela == "" || Est.currentTela == "telInicial"){
					// Removing before adding keeps exactly one handler subscribed no matter how
					// often Escape is pressed.
					EtceteraAndroidManager.alertButtonClickedEvent -= respostaSair;
					EtceteraAndroidManager.alertButtonClickedEvent += respostaSair;
					EtceteraAndroid.showAlert ("Sair", "Tem certeza que deseja sair?", "Sim", "Não");
				}
				if(Est.currentTela != "" && Est.animating == false && Est.currentTela != "telInicial"){
					Debug.Log("ipmam :"+ Est.currentTela);
					gameObject.SendMessage("hide"+Est.currentTela , "");
					setTimeout(()=>{showAnimation("telInicial","");},1f);
				}
			}
		}
		if(Est.paused)return;
		if(!Est.jogoEmAndamento) return;
		// Keys Q and A move the clock by 10 seconds, B drops a bomb, Z ends the phase, and W
		// selects the next hint letter directly.
		if (Input.GetKeyDown(KeyCode.Q)) {
			Est.tempoRestante += 10;
		}
		if (Input.GetKeyDown(KeyCode.A)) {
			Est.tempoRestante -= 10;
		}
		if (Input.GetKeyDown(KeyCode.B)) {
			insereBomba(1);
		}
		if (Input.GetKeyDown(KeyCode.Z)) {
			proximaFase();
		}
		if (Input.GetKeyDown(KeyCode.W)) {
			encontraBolhaDebug();
		}
		
		atualizaRelogio();
		// A hint fires each time the timer reaches 3 seconds, then the timer restarts from 0.
		timerHelp += Time.deltaTime;
		if (timerHelp >= timerHelpMaximo) {
			timerHelp = 0f;
			AjudaProximaBolha();
		}
	}
	
	void respostaSair(string resp) {
		if(resp == "Sim") Application.Quit();
	}
	
	/// <summary>
	/// Sets alertaDado once; nothing in this class reads it afterwards.
	/// </summary>
	public void AlertTime() {
		if (alertaDado) return;
		alertaDado = true;
	}
	
	/// <summary>
	/// Ends the run: saves progress, pauses, stops alerts and hints, hides the three stars, plays
	/// the score panel and counts the score up. When a server id is stored, it also sends the
	/// score.
	/// </summary>
	public void GameOver() {
		started = false;
		btFace.SetActive(true);
		RegistrarEvento(Eventos.GameOver);
		Est.jogoEmAndamento = false;
		atualizaPontos();
		Est.paused = true;
		CancelInvoke("somAlerta");
		paraAjuda();
		timerHelp = -5;
		comecouAlerta = false;
		limpaDigitacao();
		fundoFase.SetActive(true);
		GameObject.Find("estrela1").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
		GameObject.Find("estrela2").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
		GameObject.Find("estrela3").GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0f);
		
		// The delay lets the score panel animation begin before the count-up starts.
		setTimeout(()=>{setScore(GameObject.Find("txtPontosFinal").GetComponent<tk2dTextMesh>(), Est.pontos);},0.36452f);
		fundoFase.transform.FindChild("plcScore").animation["Score"].speed = 1;
		fundoFase.transform.FindChild("plcScore").animation["Score"].time = 0f;
		fundoFase.transform.FindChild("plcScore").animation.Play("Score");
		Est.FXAudioSource.PlayOneShot(Est.somGameOver);
		
		if(PlayerPrefs.GetInt("id") != 0)
		{
			Debug.Log("tem : "+Est.temaAtual);
			Est.server.Send(new Pedidos.Pontos<int, int, string>(
				PlayerPrefs.GetInt("id",0), Est.pontos, Est.temaAtual), 
				(string resp)=>{Debug.LogWarning("SendScore : "+ resp);}
			);
		}
	}
	
	/// <summary>
	/// Each call moves the shown value 4% of the remaining gap plus 1, and reschedules itself every
	/// 0.015 s until the gap is under 1. For score 3: 0 → 1.12 → 2.19 → 3.
	/// </summary>
	public void setScore(tk2dTextMesh txtScore, float score) {
		float resp = 0;
		float.TryParse(txtScore.text, out resp);
		resp += (score-resp)*0.04f + 1f;
		if(score-resp < 1f){
			resp = score;
		}else{
			setTimeout(()=>{setScore(txtScore, score);},0.015f);
		}
		// Stars unlock at shown values 4, 8 and 12. The else-if chain unlocks at most one per
		// tick, so a big jump still spreads them over consecutive ticks.
		if(resp >= 4.0f && !estrela1) {
			estrela1 = true;
			executaEfeitoEstrela(GameObject.Find("estrela1"));
		}
		else if(resp >= 8.0f && !estrela2) {
			estrela2 = true;
			executaEfeitoEstrela(GameObject.Find("estrela2"));
		}
		else if(resp >= 12.0f && !estrela3) {
			estrela3 = true;
			executaEfeitoEstrela(GameObject.Find("estrela3"));
			TestaConquistasTipo("estrelas");
			TestaConquistasTipo("pontos");
		}
		txtScore.text = Mathf.Floor(resp).ToString();
	}
	
	/// <summary>
	/// Shows the star, spawns the effect as a sibling of the star so it shares the star's parent
	/// transform, and plays the star sound.
	/// </summary>
	public void executaEfeitoEstrela(GameObject estrela) {
		estrela.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
		GameObject efeito = (GameObject) Instantiate(Est.main.efeitoEstrela, estrela.transform.position, Quaternion.identity);
		efeito.transform.parent = estrela.transform.parent.transform;
		Est.FXAudioSource.PlayOneShot(Est.somEstrela);
	}
	
	/// <summary>
	/// When called from the pause panel it closes that panel; otherwise it rewinds the score panel
	/// by playing it backwards from its end. After 0.5 s it swaps screens by moving the game view
	/// to x = 5000 and the start view to the origin, then restarts menu music.
	/// </summary>
	public void VoltarMenuInicial(bool telaPause = false) {
		if(Est.menuAberto) GerenciarPause();
		Est.jogoEmAndamento = false;
		CancelInvoke("somAlerta");
		// Set to 10 so that a later Update does not hit the zero-time GameOver path.
		Est.tempoRestante = 10;
		paraAjuda();
		timerHelp = -5;
		comecouAlerta = false;
		limpaDigitacao();
		resetGameInterface();
		if (telaPause) {
			fecharTelaPause();
		} else {
			fundoFase.transform.FindChild("plcScore").animation["Score"].time = fundoFase.transform.FindChild("plcScore").animation["Score"].length;
			fundoFase.transform.FindChild("plcScore").animation["Score"].speed = -1;
			fundoFase.transform.FindChild("plcScore").animation.Play("Score");
		}
		setTimeout(()=>{
			fundoFase.SetActive(false);
			Est.main.telaTema.SetActive(true);
			refreshTelaTema();
			GameObject.Find("telaInicial").transform.position = new Vector3(0f, 0f, 0f);
			GameObject.Find("telaGame").transform.position = new Vector3(5000f, 0f, 0f);
			Est.mainAudioSource.Stop();

			Est.mainAudioSource.loop = true;
			Est.mainAudioSource.clip = Est.somMenu;
			
			Est.mainAudioSource.Play();
		},0.5f);
	}
	
  /// <summary>
  /// Leaves the score panel the same way as VoltarMenuInicial, then opens the ranking screen 0.6 s
  /// later, after the 0.5 s screen swap.
  /// </summary>
  public void btRankingScore(){
       	paraAjuda();
		limpaDigitacao();
		resetGameInterface();
		fundoFase.transform.FindChild("plcScore").animation["Score"].time = fundoFase.transform.FindChild("plcScore").animation["Score"].length;
		fundoFase.transform.FindChild("plcScore").animation["Score"].speed = -1;
		fundoFase.transform.FindChild("plcScore").animation.Play("Score");
		setTimeout(()=>{
			fundoFase.SetActive(false);
			Est.main.telaTema.SetActive(true);
			refreshTelaTema();
			GameObject.Find("telaInicial").transform.position = new Vector3(0f, 0f, 0f);
			GameObject.Find("telaGame").transform.position = new Vector3(5000f, 0f, 0f);
			Est.mainAudioSource.Stop();

			Est.mainAudioSource.loop = true;
			Est.mainAudioSource.clip = Est.somMenu;

			Est.mainAudioSource.Play();
		},0.5f);

	setTimeout(()=>{Debug.Log("telaRanking");},0.6f);
	
	setTimeout(()=>{Debug.Log("telaRanking");showAnimation("telaRanking","");},0.6f);
  }
  
	/// <summary>
	/// Resets the five strike-through bars, empties the word list and destroys every child of the
	/// bubble container, bombs included.
	/// </summary>
	public void resetGameInterface() {
		for (int i = 4; i >= 0; i--) {
			string gRisco = "risco" + i;
			GameObject.Find(gRisco).animation["risco"].time = 0f;
			GameObject.Find(gRisco).transform.localScale = new Vector3(0f, 1f, 1f);
			GameObject.Find(gRisco).transform.FindChild("indOK").localScale = new Vector3(0f, 1f, 1f);
		}
		palavrasNaTela.Clear();
		foreach (Transform child in Est.plcBubbles.transform) {
			GameObject.Destroy(child.gameObject);
		}
	}
	
	/// <summary>
	/// Plays the objectives panel forward; Est.paused stops the clock and hints in Update.
	/// </summary>
	public void abrirTelaPause() {
		Est.paused = true;
		fundoFase.SetActive(true);
		fundoFase.transform.FindChild("plcObjetivos").animation["Objetivos"].speed = 1f;
		fundoFase.transform.FindChild("plcObjetivos").animation["Objetivos"].time = 0f;
		fundoFase.transform.FindChild("plcObjetivos").animation.Play("Objetivos");
	}
	
	/// <summary>
	/// Plays the panel backwards from its end and unpauses only after 0.5 s, when it is hidden.
	/// </summary>
	public void fecharTelaPause() {
		fundoFase.transform.FindChild("plcObjetivos").animation["Objetivos"].time = fundoFase.transform.FindChild("plcObjetivos").animation["Objetivos"].length;
		fundoFase.transform.FindChild("plcObjetivos").animation["Objetivos"].speed = -1;
		fundoFase.transform.FindChild("plcObjetivos").animation.Play("Objetivos");
		setTimeout(()=>{
			fundoFase.SetActive(false);
			Est.paused = false;
		},0.5f);
	}
	
	/// <summary>
	/// Clears the board, rewinds the score panel and starts a new run after one second. StartGame
	/// runs only because GameOver has already cleared the started flag.
	/// </summary>
	public void ReinciarJogo() {
		resetGameInterface();
		fundoFase.transform.FindChild("plcScore").animation["Score"].time = fundoFase.transform.FindChild("plcScore").animation["Score"].length;
		fundoFase.transform.FindChild("plcScore").animation["Score"].speed = -1;
		fundoFase.transform.FindChild("plcScore").animation.Play("Score");
		setTimeout(()=>{
			fundoFase.SetActive(false);
			StartGame();
		},1f);
	}
	
	public void FinalizaGame() {
	}
	
	public void stopSomFundo() {
		Est.musicaFundoAudioSource.Stop();
		Est.musicaFundoBonusAudioSource.Stop();
	}
	
	public void tocaSomFundo() {
		Est.musicaFundoAudioSource.Play();
		Est.musicaFundoBonusAudioSource.Stop();
	}
	
	public void tocaSomFundoBonus() {
		Est.musicaFundoAudioSource.Stop();
		Est.musicaFundoBonusAudioSource.Play();
	}
	
	public void OnApplicationPause(bool _paused) {
	}
	
	public void erro(string msg) {
		print("ERRO: " + msg);
	}
	
	public string getText(string field) {
		return GameObject.Find(field).GetComponent<tk2dTextMesh>().text;
	}
	
	public void setText(string field, string text) {
		tk2dTextMesh txt = GameObject.Find(field).GetComponent<tk2dTextMesh>();
		txt.text = text;
	}
	/// <summary>
	/// Sets both text and color; the null check covers only the color assignment.
	/// </summary>
	public void setTextP(string field, string text, Color cc) {
		tk2dTextMesh txt = GameObject.Find(field).GetComponent<tk2dTextMesh>();
		if (txt != null) txt.color = cc;
		txt.text = text;
	}
	public void setImg(string ele, string sprite) {
		GameObject.Find(ele).GetComponent<tk2dSprite>().SetSprite(sprite);
	}
	
	/// <summary>
	/// spM scales playback speed. hideElement plays the same "show&lt;name&gt;" clip backwards from
	/// its end to hide.
	/// </summary>
	public void showElement(string boxN, float spM = 1) {
		GameObject nObj = GameObject.Find(boxN);
		nObj.animation["show"+boxN].speed = 1f*spM;
		nObj.animation.Play("show"+boxN);
	}
	public void hideElement(string boxN, float spM = 1) {
		GameObject nObj = GameObject.Find(boxN);
		nObj.animation["show"+boxN].time = nObj.animation["show"+boxN].length;
		nObj.animation["show"+boxN].speed = -1f*spM;
		nObj.animation.Play("show"+boxN); 
	}
	  
  /// <summary>
  /// Expects a reply of the form "rankings%player%...". Rankings are separated by '#', entries
  /// within a ranking by '$', and name and points by ','. Each ranking i pairs with segment i + 1
  /// for the player's position.
  /// </summary>
  public void AbrirRanking (){
 		int maxR = 6;
		playerPosition.Clear();
		todosRanking.Clear();
		Est.server.Send(new Pedidos.Ranking<int, int, string>(PlayerPrefs.GetInt("id",2),1,"wordbubbles"), (string resp) => { 
			string[] partes =  resp.Split(new char[] { '%' });
			string[] rankings = partes[0].Split(new char[] { '#' });
			
			for(int i = 0; i < rankings.Length; i++){
				playerPosition.Add(partes[i+1].Split(new char[] { ',' }));
				todosRanking.Add(rankings[i].Split(new char[] { '$' }));
			}
			
			// Fills six rows from the first ranking. The check against Length - 1 leaves out the
			// segment after the last '$', and rows without an entry are blanked.
			for(int i = 0; i < maxR; i++){
				var box = GameObject.Find("rank"+(i+1)).transform;
				if(i < todosRanking[0].Length-1){
					var rankDados = todosRanking[0][i].Split(new char[] { ',' });
					box.Find("nome").GetComponent<tk2dTextMesh>().text = rankDados[0];
					box.Find("pontos").GetComponent<tk2dTextMesh>().text = rankDados[1];
				}else{
					box.Find("nome").GetComponent<tk2dTextMesh>().text = "";
					box.Find("pontos").GetComponent<tk2dTextMesh>().text = "";
				}
			}
			
		});
	}
	/// <summary>
	/// Fisher-Yates shuffle in place: from the end, each slot swaps with a random slot at or before
	/// it. Lists of 0 or 1 items are left unchanged.
	/// </summary>
	public void Shuffle<T>(IList<T> list) {
		System.Random rnd = new System.Random();
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = rnd.Next(n + 1);
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
	 
	/// <summary>
	/// Counts a play and checks the play-count challenge; TestaConquistas's own "jogue" branch also
	/// increments the same stored counter.
	/// </summary>
	private void setConquista(string str){
		if(str == "jogue"){
			PlayerPrefs.SetInt("joguevezes", PlayerPrefs.GetInt("joguevezes") + 1);
			TestaConquistasTipo("jogue");
		}
	}
	

	
	/// <summary>
	/// Checks every challenge definition whose type matches, whether or not it is among the three
	/// shown this run.
	/// </summary>
	public void TestaConquistasTipo(string tipo){
		for(int i = 0; i < conquistasValores.Length; i++){
			if((string)conquistasValores[i]["type"] == tipo)TestaConquistas(i);
		}
	}
	
	/// <summary>
	/// Counters are per run except the play count, which persists in PlayerPrefs. "cheguelvl" and
	/// "pontos" compare the current phase and score, and "estrelas" completes on every call.
	/// </summary>
	void TestaConquistas(int codC){
		Hashtable c = conquistasValores[codC];
		int numVezes = (int)c["numA"];
		int atual = 0;
		switch((string)c["type"]){
			case "jogue":
				PlayerPrefs.SetInt("joguevezes", PlayerPrefs.GetInt("joguevezes") + 1);
				if(PlayerPrefs.GetInt("joguevezes") >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "cheguelvl":
				if(Est.faseAtual >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "criepalavras":
				criepalavras++;
				if(criepalavras >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "criepalavras2":
				criepalavras2++;
				if(criepalavras2 >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "criepalavras3":
				criepalavras3++;
				if(criepalavras3 >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "estoure":
				estoure++;
				if(estoure >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "letra":
				letraA++;
				if(letraA >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "bolhastempo":
				bolhastempo++;
				if(bolhastempo >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "pontos":
				if(Est.pontos >= numVezes){
					GanhaConquista(codC);
				}
				break;
			case "estrelas":
				GanhaConquista(codC);
				break;
		}
	}
	
	private void resetConquistas(){
		bolhastempo = 0;
		letraA = 0;
		estoure = 0;
		criepalavras = 0;
		criepalavras2 = 0;
		criepalavras3 = 0;
	}
	
	/// <summary>
	/// Completion counts only for one of the three picked challenges, whose index is then set to
	/// 1000 so it cannot fire twice. The last definition can also complete outside the picks, but
	/// only once per install through the "jogou10x" flag.
	/// </summary>
	private void GanhaConquista(int numC){
		if(numC == conquista1){
			iconeObj1.GetComponent<tk2dSprite>().SetSprite(conquistasValores[conquista1]["sprite"].ToString()+"2");
			conquista1 = 1000;
			GanhaConquistaAtivo(numC);
		}else if(numC == conquista2){
			iconeObj2.GetComponent<tk2dSprite>().SetSprite(conquistasValores[conquista2]["sprite"].ToString()+"2");
			conquista2 = 1000;
			GanhaConquistaAtivo(numC);
		}else if(numC == conquista3){
			iconeObj3.GetComponent<tk2dSprite>().SetSprite(conquistasValores[conquista3]["sprite"].ToString()+"2");
			conquista3 = 1000;
			GanhaConquistaAtivo(numC);
		}else if(numC == conquistasValores.Length-1 && PlayerPrefs.GetInt("jogou10x") == 0){
			PlayerPrefs.SetInt("jogou10x",1);
			GanhaConquistaAtivo(numC);
		}
	}
	
	/// <summary>
	/// Stores completion, slides the banner into view, awards 500 points, and slides it back out
	/// after a 2 s delay.
	/// </summary>
	void GanhaConquistaAtivo(int numC){
		PlayerPrefs.SetInt("conq"+numC,1);
		var box = GameObject.Find("boxConquistasup");
		box.transform.Find("conquistaImg").GetComponent<tk2dSprite>().SetSprite(conquistasValores[numC]["sprite"].ToString());
		iTween.MoveTo(box, iTween.Hash("y", 0, "time", 0.5f, "islocal", true));
		
		adicionaPontos(500);
		iTween.MoveTo(box, iTween.Hash("y", 300f, "time", 0.5f, "delay", 2,"islocal", true));
	}
	
	public void RegistrarEvento(Eventos tipoEvento){
		FlurryAgent.Instance.logEvent(_eventos[tipoEvento]);
	}
	
	private void OnDestroy() {
		FlurryAgent.Instance.onEndSession();
	}

	/// <summary>
	/// Runs acao after tempo seconds as a coroutine on this component. WaitForSeconds follows
	/// scaled time, and the callback is lost if this GameObject is deactivated or destroyed first.
	/// </summary>
	public void setTimeout(System.Action acao, float tempo) {
		StartCoroutine(SETTIMEOUT(acao, tempo));
	}

	public IEnumerator SETTIMEOUT(System.Action acao, float tempo) {
		yield return new WaitForSeconds(tempo);
		acao();
	}
}
