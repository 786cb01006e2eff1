/*
 * Holds the game's shared state as static fields. Bubble, Button and others use them to reach the
 * Main instance, audio sources and clips, the pause flag, score, theme and typed-text meshes
 * without holding references. Only the initial defaults are set here, and each value lasts until
 * other code changes it.
 */
using UnityEngine;
using System.Collections.Generic;

public class Est : MonoBehaviour {

	public static bool animating;
	public static bool faceInit = false;
	public static bool faceMe = false;
	public static Main main;
	public static Server server;
	
	public static string currentTela = string.Empty;
	public static GameObject telaLoading;
	
	public static bool timeoutInicial = false;
	public static bool modoBonus = false;
	/// <summary>
	/// Starts true, so Bubble ignores clicks until something clears it.
	/// </summary>
	public static bool paused = true;
	
	public static bool desejaSom = true;
	public static bool menuAberto = false;
	
	public static int pontos = 0;	
	public static bool rankingEnviado  = false;
	
	public static bool jogoEmAndamento = false;
	
	public static float tempoRestante;
	public static List<Bubble> bubbles;
	
	public static AudioSource mainAudioSource;	
	public static AudioSource FXAudioSource;
	public static AudioSource BolhaFXAudioSource;
	public static AudioSource musicaFundoTelaInicialAudioSource;
	public static AudioSource musicaFundoAudioSource;	
	public static AudioSource musicaFundoBonusAudioSource;		

	public static AudioClip somAlertaTempo;
	public static AudioClip somBolhaEstourando;
	public static AudioClip musicaNormalFundo;
	public static AudioClip musicaAceleradaFundo;	
	public static AudioClip somGameOver;
	public static AudioClip somEstrela;
	public static AudioClip somSelecionaBolha;
	public static AudioClip somProximaFase;
	public static AudioClip somInicioFase;
	public static AudioClip somPalavraCompleta;
	public static AudioClip somLetraErrada;
	public static AudioClip somMenu;
	public static AudioClip somAjuda;

	/// <summary>
	/// Fixed at five entries.
	/// </summary>
	public static AudioClip[] somTemas = new AudioClip[5];
	
	public static AudioClip somTema1;
	public static AudioClip somTema2;
	public static AudioClip somTema3;
	public static AudioClip somTema4;
	public static AudioClip somTema5;

	public static TextAsset txtDadosDefault;
	public static Dictionary<string,object> dados;
	/// <summary>
	/// Indexed by letter position from Bubble.MeSeleciona, with 'a' at 0. The last Spanish clip is
	/// used for ñ.
	/// </summary>
	public static AudioClip[] somAlfabetoEnglish;
	public static AudioClip[] somAlfabetoSpanish;

	public static int faseAtual = 1;
	public static string temaAtual = string.Empty;
	/// <summary>
	/// Button's theme handlers set this together with temaAtual.
	/// </summary>
	public static int numTemaAtual = 1;
	
	public static tk2dTextMesh txtPalavraSendoDigitada;
	public static tk2dTextMesh txtPalavraAMontar;
	
	public static GameObject plcBubbles;
	public static GameObject blockGeral;
	/// <summary>
	/// Set by Bubble.MeSeleciona to the letter after the matched prefix; holds '_' until then.
	/// </summary>
	public static char proximaLetra = '_';
	
}
