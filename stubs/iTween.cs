// Stand-in for iTween, not its code: MoveTo and ScaleTo with the keys that the scripts pass (x, y, time,
// delay, islocal, easetype, oncomplete). Each tween is a component on its object that moves or scales it
// over time by the named ease curve and sends oncomplete to the object at the end.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeOutCubic, easeOutExpo, easeInExpo, easeOutBounce }

	Hashtable args;
	bool escala, local, comecou;
	float decorrido;
	Vector3 de, para;

	public static Hashtable Hash(params object[] args) {
		var h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Criar(target, args, false); }
	public static void ScaleTo(GameObject target, Hashtable args) { Criar(target, args, true); }

	static void Criar(GameObject alvo, Hashtable args, bool escala) {
		var t = alvo.AddComponent<iTween>();
		t.args = args;
		t.escala = escala;
		t.local = args["islocal"] is bool b && b;
	}

	float Numero(string chave, float padrao) { return args.ContainsKey(chave) ? Convert.ToSingle(args[chave]) : padrao; }

	Vector3 Valor {
		get { return escala ? transform.localScale : local ? transform.localPosition : transform.position; }
		set { if (escala) transform.localScale = value; else if (local) transform.localPosition = value; else transform.position = value; }
	}

	void Update() {
		decorrido += Time.deltaTime;
		float tempo = Numero("time", 1f), atraso = Numero("delay", 0f);
		if (decorrido < atraso) return;
		if (!comecou) {
			comecou = true;
			de = Valor;
			para = new Vector3(Numero("x", de.x), Numero("y", de.y), de.z);
		}
		float p = tempo <= 0 ? 1f : Math.Min(1f, (decorrido - atraso) / tempo);
		float f = p >= 1f ? 1f : Curva(args.ContainsKey("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo, p);
		Valor = de + (para - de) * f;
		if (p < 1f) return;
		Destroy(this);
		if (args.ContainsKey("oncomplete")) gameObject.SendMessage((string)args["oncomplete"], null);
	}

	static float Curva(EaseType tipo, float p) {
		switch (tipo) {
			case EaseType.linear: return p;
			case EaseType.easeOutCubic: return 1f - (1f - p) * (1f - p) * (1f - p);
			case EaseType.easeInExpo: return (float)Math.Pow(2, 10 * (p - 1));
			case EaseType.easeOutBounce:
				if (p < 1 / 2.75f) return 7.5625f * p * p;
				if (p < 2 / 2.75f) { p -= 1.5f / 2.75f; return 7.5625f * p * p + 0.75f; }
				if (p < 2.5f / 2.75f) { p -= 2.25f / 2.75f; return 7.5625f * p * p + 0.9375f; }
				p -= 2.625f / 2.75f; return 7.5625f * p * p + 0.984375f;
			default: return 1f - (float)Math.Pow(2, -10 * p);
		}
	}
}
