// Stand-in for the Unity 4 engine (UnityEngine), not Unity's code: a small engine that runs the scripts
// frame by frame on simulated time, with only the members that the scripts call. Motor is its core,
// driven by the console player (Jogador).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destruido;

		public static bool operator ==(Object a, Object b) {
			bool nulo = (object)a == null || a.destruido, outroNulo = (object)b == null || b.destruido;
			return nulo || outroNulo ? nulo && outroNulo : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// The rotation argument is ignored and the original is cast to GameObject, so passing a
		/// component fails here, while Unity also clones a component together with its object and
		/// returns the copy of that component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var copia = Motor.Clonar(((GameObject)original).transform, null);
			copia.name = original.name + "(Clone)";
			copia.transform.position = position;
			Motor.Acordar(copia);
			return copia;
		}

		public static void Destroy(Object obj, float t = 0f) {
			Motor.destruir.Add(new KeyValuePair<Object, double>(obj, Motor.tempo + t));
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Animation animation { get { return gameObject.animation; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		/// <summary>
		/// MemberwiseClone copies fields shallowly, so a list, array or other reference field is
		/// shared by the original and its clone, unlike Unity's Instantiate, which copies
		/// serialized lists and arrays.
		/// </summary>
		internal virtual Component Clonar() { return (Component)MemberwiseClone(); }
	}

	public class MonoBehaviour : Component {
		internal bool acordado, iniciado;
		public void StartCoroutine(IEnumerator rotina) { Motor.IniciarRotina(this, rotina); }
		public void InvokeRepeating(string metodo, float atraso, float intervalo) {
			Motor.invocacoes.Add(new Motor.Invocacao { dono = this, metodo = metodo, hora = Motor.tempo + atraso, intervalo = intervalo });
		}
		public void CancelInvoke(string metodo) { Motor.invocacoes.RemoveAll(i => i.dono == this && i.metodo == metodo); }
		public static void print(object mensagem) { Debug.Log(mensagem); }
	}

	public class ExecuteInEditMode : Attribute { }

	public class GameObject : Object {
		internal readonly List<Component> componentes = new List<Component>();
		public readonly Transform transform;
		bool ativo = true;

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			componentes.Add(transform);
			Motor.objetos.Add(this);
		}

		public bool activeSelf { get { return ativo; } }
		public bool activeInHierarchy { get { return ativo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag and wakes scripts not yet awake; Unity also sends OnEnable and
		/// OnDisable, which are never called in this stub.
		/// </summary>
		public void SetActive(bool valor) {
			ativo = valor;
			Motor.Acordar(this);
		}

		public Component AddComponent(Type tipo) {
			var c = (Component)Activator.CreateInstance(tipo);
			c.gameObject = this;
			componentes.Add(c);
			Motor.Acordar(this);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public T GetComponent<T>() where T : Component { return componentes.OfType<T>().FirstOrDefault(c => !c.destruido); }
		public T GetComponentInChildren<T>() where T : Component {
			if (!activeInHierarchy) return null;
			return GetComponent<T>() ?? transform.filhos.Select(f => f.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public static GameObject Find(string name) {
			return Motor.objetos.FirstOrDefault(g => g.name == name && !g.destruido && g.activeInHierarchy);
		}

		/// Calls the method on every component that has it, with the argument when it takes one.
		public void SendMessage(string methodName, object value = null) {
			bool recebido = false;
			foreach (var c in componentes.OfType<MonoBehaviour>().ToList())
				recebido |= Motor.Chamar(c, methodName, value);
			if (!recebido) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Transform : Component, IEnumerable {
		Transform pai;
		internal readonly List<Transform> filhos = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return pai; }
			set {
				var mundo = position;
				if (pai != null) pai.filhos.Remove(this);
				pai = value;
				if (pai != null) pai.filhos.Add(this);
				position = mundo;
			}
		}
		public Vector3 lossyScale { get { return pai == null ? localScale : Vector3.Scale(pai.lossyScale, localScale); } }
		public Vector3 position {
			// Rotation is not modelled: the world position is the parent's position plus the local
			// position scaled by the parent's lossyScale, whereas Unity also applies the parent's
			// rotation.
			get { return pai == null ? localPosition : pai.position + Vector3.Scale(pai.lossyScale, localPosition); }
			set {
				if (pai == null) { localPosition = value; return; }
				Vector3 e = pai.lossyScale, d = value - pai.position;
				localPosition = new Vector3(e.x == 0 ? 0 : d.x / e.x, e.y == 0 ? 0 : d.y / e.y, e.z == 0 ? 0 : d.z / e.z);
			}
		}
		public Transform Find(string name) { return filhos.FirstOrDefault(f => f.name == name && !f.destruido); }
		public Transform FindChild(string name) { return Find(name); }
		public IEnumerator GetEnumerator() { return filhos.ToList().GetEnumerator(); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 back { get { return new Vector3(0, 0, -1); } }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && v == this; }
		public override int GetHashCode() { return (x, y, z).GetHashCode(); }
		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion {
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
		public override bool Equals(object o) { return o is Color c && c == this; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Mathf {
		public const float PI = (float)Math.PI;
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static float Floor(float f) { return (float)Math.Floor(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
	}

	public static class Random {
		static readonly System.Random gerador = new System.Random();
		public static int Range(int min, int max) { return max <= min ? min : gerador.Next(min, max); }
		/// <summary>
		/// NextDouble is below 1, so max itself is never returned, unlike Unity's float Range,
		/// which can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)gerador.NextDouble() * (max - min); }
	}

	public static class Time {
		/// <summary>
		/// A settable field fixed at one frame of 0.02 seconds, where Unity's is a read-only
		/// property measured each frame.
		/// </summary>
		public static float deltaTime = Motor.QUADRO;
	}

	public enum KeyCode { A, B, Q, W, Z, Escape }

	public static class Input {
		public static Vector3 mousePosition { get { return Motor.ponteiro; } }
		public static bool GetKeyDown(KeyCode tecla) { return Motor.teclas.Contains(tecla); }
	}

	public static class Debug {
		public static void Log(object mensagem) { Console.WriteLine(mensagem); }
		public static void LogWarning(object mensagem) { Console.WriteLine("Warning: " + mensagem); }
		public static void LogError(object mensagem) { Console.WriteLine("Error: " + mensagem); }
	}

	public static class Application {
		public static void Quit() { Motor.saindo = true; }
		public static void ExternalCall(string funcao, params object[] args) { Debug.Log("ExternalCall " + funcao + "(" + string.Join(", ", args) + ")"); }
	}

	public class Camera : Component {
		/// The pointer maps 1:1 onto the world.
		public Vector3 ScreenToWorldPoint(Vector3 ponto) { return ponto; }
	}

	public class Renderer : Component { }

	public class Rigidbody : Component {
		public bool isKinematic;
		/// No physics runs here: forces are taken and the bubble stays where it is put.
		public void AddRelativeForce(Vector3 forca) { }
	}

	public class Collider : Component {
		public bool isTrigger;
		internal virtual Vector3 tamanho { get { return Vector3.one; } }
		internal bool Contem(Vector3 p) {
			Vector3 c = transform.position, m = Vector3.Scale(tamanho, transform.lossyScale) * 0.5f;
			return Math.Abs(p.x - c.x) < Math.Abs(m.x) && Math.Abs(p.y - c.y) < Math.Abs(m.y);
		}
		internal bool Toca(Collider outro) {
			Vector3 a = transform.position, b = outro.transform.position;
			Vector3 m = Vector3.Scale(tamanho, transform.lossyScale) * 0.5f, n = Vector3.Scale(outro.tamanho, outro.transform.lossyScale) * 0.5f;
			return Math.Abs(a.x - b.x) < Math.Abs(m.x) + Math.Abs(n.x) && Math.Abs(a.y - b.y) < Math.Abs(m.y) + Math.Abs(n.y)
				&& Math.Abs(a.z - b.z) < Math.Abs(m.z) + Math.Abs(n.z);
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		internal override Vector3 tamanho { get { return size; } }
	}

	public class Collision {
		public GameObject gameObject;
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, mute, isPlaying;
		/// <summary>
		/// isPlaying stays true until Stop, even past the clip's length, while Unity clears it when
		/// a non-looping clip ends; mute and loop are kept but change nothing, and PlayOneShot
		/// plays nothing.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip som) { }
	}

	public class AnimationState {
		public float time, length, speed = 1f;
	}

	/// Clips are blank: a state named by a script is made on first use, with length 0.
	public class Animation : Component {
		Dictionary<string, AnimationState> estados = new Dictionary<string, AnimationState>();
		public string tocando;
		/// <summary>
		/// No clip ever ends here, so isPlaying stays true until Stop, where Unity ends a
		/// non-looping clip after its length; Play always returns true, even for a name that Unity
		/// would not find.
		/// </summary>
		public bool isPlaying { get { return tocando != null; } }
		public AnimationState this[string nome] {
			get {
				if (!estados.ContainsKey(nome)) estados[nome] = new AnimationState();
				return estados[nome];
			}
		}
		public bool Play() { return Play(""); }
		public bool Play(string nome) { tocando = nome; return true; }
		public void Stop() { tocando = null; }
		internal override Component Clonar() {
			var c = (Animation)base.Clonar();
			c.estados = new Dictionary<string, AnimationState>();
			return c;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public static class Resources {
		internal static Dictionary<string, Object> carregados = new Dictionary<string, Object>();
		static readonly string pasta = Path.Combine(AppContext.BaseDirectory, "Resources");

		static Object Abrir(string arquivo) {
			var caminho = Path.GetRelativePath(pasta, arquivo);
			if (carregados.ContainsKey(caminho)) return carregados[caminho];
			var nome = Path.GetFileNameWithoutExtension(arquivo);
			Object o;
			switch (Path.GetExtension(arquivo)) {
				case ".txt": o = new TextAsset { name = nome, text = File.ReadAllText(arquivo) }; break;
				case ".wav": o = new AudioClip { name = nome }; break;
				// Any file that is not .txt or .wav loads as an empty GameObject under the
				// inactive Resources holder, so a prefab comes with none of its components or
				// children, unlike Unity.
				default: o = new GameObject(nome); ((GameObject)o).transform.parent = Motor.moldes.transform; break;
			}
			return carregados[caminho] = o;
		}

		static IEnumerable<Object> Arquivos(string pastaRelativa, string filtro, Type tipo) {
			var dir = Path.Combine(pasta, pastaRelativa);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir, filtro).OrderBy(a => a, StringComparer.Ordinal).Select(Abrir).Where(o => tipo.IsInstanceOfType(o));
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type systemTypeInstance) {
			return Arquivos(Path.GetDirectoryName(path), Path.GetFileName(path) + ".*", systemTypeInstance).FirstOrDefault();
		}
		public static Object[] LoadAll(string path, Type systemTypeInstance) { return Arquivos(path, "*", systemTypeInstance).ToArray(); }
	}

	/// Kept in the JSON file named by the setting GAME_PREFS (default PlayerPrefs.json), written at each Set.
	public static class PlayerPrefs {
		static Dictionary<string, object> valores;
		static string arquivo;

		static Dictionary<string, object> Valores() {
			if (valores != null) return valores;
			arquivo = Environment.GetEnvironmentVariable("GAME_PREFS") ?? "PlayerPrefs.json";
			valores = new Dictionary<string, object>();
			if (File.Exists(arquivo))
				foreach (var p in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(arquivo)))
					valores[p.Key] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : (object)p.Value.GetString();
			return valores;
		}
		internal static void Fechar() { valores = null; }

		static void Guardar(string chave, object valor) {
			Valores()[chave] = valor;
			File.WriteAllText(arquivo, JsonSerializer.Serialize(valores));
		}
		public static int GetInt(string key, int defaultValue = 0) { object v; return Valores().TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { object v; return Valores().TryGetValue(key, out v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Guardar(key, value); }
		public static void SetString(string key, string value) { Guardar(key, value); }
	}

	public class WaitForSeconds {
		internal float segundos;
		public WaitForSeconds(float seconds) { segundos = seconds; }
	}

	public class WWWForm {
		internal List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { campos.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// Posts the form at once; a coroutine that yields it goes on at the next frame.
	public class WWW {
		public string text, error;
		/// <summary>
		/// The constructor blocks until the answer arrives or 10 seconds pass, where Unity's WWW
		/// loads in the background and is read once done.
		/// </summary>
		public WWW(string url, WWWForm form) {
			try {
				using (var cliente = new HttpClient { Timeout = TimeSpan.FromSeconds(10) }) {
					var resposta = cliente.PostAsync(url, new FormUrlEncodedContent(form.campos)).Result;
					text = resposta.Content.ReadAsStringAsync().Result;
					if (!resposta.IsSuccessStatusCode) error = (int)resposta.StatusCode + " " + resposta.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}
	}

	/// The engine's core: the scene's objects, the frame, coroutines, invokes, destruction, pointer and contacts.
	public static class Motor {
		public const float QUADRO = 0.02f;
		internal class Invocacao { public MonoBehaviour dono; public string metodo; public double hora; public float intervalo; }
		class Rotina { public MonoBehaviour dono; public IEnumerator passos; public double hora; public int quadro; }

		internal static List<GameObject> objetos = new List<GameObject>();
		internal static List<Invocacao> invocacoes = new List<Invocacao>();
		internal static List<KeyValuePair<Object, double>> destruir = new List<KeyValuePair<Object, double>>();
		static List<Rotina> rotinas = new List<Rotina>();
		static HashSet<(Collider, Collider)> contatos = new HashSet<(Collider, Collider)>();
		static HashSet<Collider> sobPonteiro = new HashSet<Collider>();
		static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();
		internal static GameObject moldes;
		static bool carregando;
		static int quadros;

		public static double tempo;
		public static bool saindo;
		public static Vector3 ponteiro;
		public static HashSet<KeyCode> teclas = new HashSet<KeyCode>();

		/// A fresh engine: no objects, time 0, preferences read again.
		public static void Reiniciar() {
			objetos.Clear(); invocacoes.Clear(); destruir.Clear(); rotinas.Clear(); contatos.Clear(); sobPonteiro.Clear(); teclas.Clear();
			Resources.carregados.Clear();
			PlayerPrefs.Fechar();
			tempo = 0; quadros = 0; saindo = false; ponteiro = Vector3.zero;
			moldes = new GameObject("Resources");
			moldes.SetActive(false);
		}

		/// Builds the start, then wakes every object, as Unity loads a scene.
		public static void Carregar(Action cena) {
			carregando = true;
			try { cena(); } finally { carregando = false; }
			foreach (var g in objetos.ToList()) Acordar(g);
		}

		public static IEnumerable<GameObject> Ativos() { return objetos.Where(g => !g.destruido && g.activeInHierarchy).ToList(); }
		static IEnumerable<MonoBehaviour> Scripts() { return Ativos().SelectMany(g => g.componentes.OfType<MonoBehaviour>()).Where(c => c.enabled && !c.destruido).ToList(); }

		internal static void Acordar(GameObject g) {
			if (carregando || !g.activeInHierarchy) return;
			foreach (var c in g.componentes.OfType<MonoBehaviour>().ToList())
				if (!c.acordado) { c.acordado = true; Chamar(c, "Awake"); }
			foreach (var f in g.transform.filhos.ToList()) Acordar(f.gameObject);
		}

		internal static GameObject Clonar(Transform original, Transform pai) {
			var g = new GameObject(original.name);
			g.SetActive(original.gameObject.activeSelf);
			g.transform.localPosition = original.localPosition;
			g.transform.localScale = original.localScale;
			if (pai != null) { g.transform.parent = pai; g.transform.localPosition = original.localPosition; }
			foreach (var c in original.gameObject.componentes.Where(c => !(c is Transform))) {
				var copia = c.Clonar();
				copia.gameObject = g;
				if (copia is MonoBehaviour m) m.acordado = m.iniciado = false;
				g.componentes.Add(copia);
			}
			foreach (var f in original.filhos) Clonar(f, g.transform);
			return g;
		}

		static MethodInfo Metodo(Type tipo, string nome) {
			MethodInfo m;
			if (metodos.TryGetValue((tipo, nome), out m)) return m;
			for (var t = tipo; m == null && t != null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == nome);
			return metodos[(tipo, nome)] = m;
		}

		/// Calls the method if the component has it; an IEnumerator is started as a coroutine. Exceptions are logged.
		internal static bool Chamar(Component c, string nome, object arg = null) {
			var m = Metodo(c.GetType(), nome);
			if (m == null) return false;
			try {
				var p = m.GetParameters();
				var r = m.Invoke(c, p.Length == 0 ? null : new[] { arg ?? (p[0].HasDefaultValue ? p[0].DefaultValue : null) });
				if (r is IEnumerator e && c is MonoBehaviour mb) IniciarRotina(mb, e);
			} catch (Exception e) {
				Registrar(e);
			}
			return true;
		}

		static void Registrar(Exception e) {
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		public static void Enviar(GameObject g, string nome, object arg = null) {
			foreach (var c in g.componentes.OfType<MonoBehaviour>().ToList()) Chamar(c, nome, arg);
		}

		internal static void IniciarRotina(MonoBehaviour dono, IEnumerator passos) {
			var r = new Rotina { dono = dono, passos = passos };
			if (Avancar(r)) rotinas.Add(r);
		}

		static bool Avancar(Rotina r) {
			try {
				if (!r.passos.MoveNext()) return false;
			} catch (Exception e) {
				Registrar(e);
				return false;
			}
			var espera = r.passos.Current as WaitForSeconds;
			r.hora = tempo + (espera == null ? 0 : espera.segundos);
			r.quadro = quadros;
			return true;
		}

		/// One frame of simulated time; the host's input goes first, as Unity's does.
		public static void Quadro(Action entrada = null) {
			quadros++;
			tempo += QUADRO;
			Time.deltaTime = QUADRO;
			if (entrada != null) entrada();
			foreach (var c in Scripts()) if (!c.iniciado) { c.iniciado = true; Chamar(c, "Start"); }
			foreach (var c in Scripts()) if (c.iniciado) Chamar(c, "Update");
			foreach (var r in rotinas.ToList()) {
				if (r.dono == null || !r.dono.gameObject.activeInHierarchy) rotinas.Remove(r);
				else if (r.quadro < quadros && tempo >= r.hora - 1e-4 && !Avancar(r)) rotinas.Remove(r);
			}
			foreach (var i in invocacoes.ToList()) {
				if (i.dono == null) { invocacoes.Remove(i); continue; }
				if (tempo < i.hora - 1e-4) continue;
				i.hora += i.intervalo;
				if (i.intervalo <= 0) invocacoes.Remove(i);
				Chamar(i.dono, i.metodo);
			}
			foreach (var c in Scripts()) if (c.iniciado) Chamar(c, "LateUpdate");
			Contatos();
			foreach (var d in destruir.ToList())
				if (tempo >= d.Value - 1e-4) { destruir.Remove(d); DestruirAgora(d.Key); }
			teclas.Clear();
		}

		/// A solid collider that starts to overlap another sends OnCollisionEnter; the pointer sends OnMouseOver and OnMouseExit.
		static void Contatos() {
			var colisores = Ativos().Select(g => g.collider).Where(c => c != null && c.enabled).ToList();
			var solidos = colisores.Where(c => !c.isTrigger).ToList();
			var agora = new HashSet<(Collider, Collider)>();
			foreach (var a in solidos.Where(c => c.gameObject.componentes.Any(m => Metodo(m.GetType(), "OnCollisionEnter") != null)))
				foreach (var b in solidos.Where(b => b != a && a.Toca(b))) {
					agora.Add((a, b));
					if (!contatos.Contains((a, b))) Enviar(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
				}
			contatos = agora;
			var sob = new HashSet<Collider>(colisores.Where(c => c.Contem(ponteiro)));
			foreach (var c in sob) Enviar(c.gameObject, "OnMouseOver");
			foreach (var c in sobPonteiro.Where(c => !sob.Contains(c) && c != null)) Enviar(c.gameObject, "OnMouseExit");
			sobPonteiro = sob;
		}

		static void DestruirAgora(Object o) {
			if (o == null) return;
			var g = o as GameObject;
			if (g == null) {
				((Component)o).destruido = true;
				((Component)o).gameObject.componentes.Remove((Component)o);
				return;
			}
			foreach (var f in g.transform.filhos.ToList()) DestruirAgora(f.gameObject);
			foreach (var c in g.componentes.OfType<MonoBehaviour>().Where(c => c.acordado)) Chamar(c, "OnDestroy");
			foreach (var c in g.componentes) c.destruido = true;
			g.destruido = true;
			g.transform.parent = null;
			objetos.Remove(g);
		}

		/// Application.Quit's end: every object is destroyed, as Unity does on quitting.
		public static void Encerrar() {
			foreach (var g in objetos.Where(g => g.transform.parent == null).ToList()) DestruirAgora(g);
		}
	}
}
