/*
 * Handles clicks for menu and game buttons: a click finds the method whose name equals the
 * GameObject's name and invokes it, so each button is wired by being named after one of the
 * parameterless handlers below. A half-second cooldown, counted down in Update, drops repeated
 * clicks. Handlers mostly forward to Est.main. Theme handlers set Est.temaAtual and
 * Est.numTemaAtual before StartGame, btSom toggles audio, and the b_ handlers fill the trophy text
 * from Main.conquistasValores. setTimeout runs an action after a delay as a coroutine on this
 * component.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;

public class Button : MonoBehaviour
{		
		/// <summary>
		/// Starts at 0, so the first click works. Each accepted click sets it to 0.5, and Update
		/// lowers it every frame.
		/// </summary>
		float timeToClick;		
		AudioClip clickBotao;
		Animations ani;

		void Start ()
		{	
				clickBotao = (AudioClip)Resources.Load ("click_em_botao", typeof(AudioClip));	
				// Needs an object named "Main Camera" with an Animations component. The btSelTema
				// handlers use it.
				ani = GameObject.Find ("Main Camera").GetComponent<Animations> ();
		}
		
		void Update ()
		{
				timeToClick -= Time.deltaTime;
		}
		
		void OnMouseDown ()
		{				
				if (timeToClick > 0)
						return;				
						
				timeToClick = 0.5f;				
				
				// Only non-public instance methods are searched, so public members such as
				// setTimeout can't be reached by a button name. Names must match a handler
				// exactly, case included.
				MethodInfo method = this.GetType ().GetMethod (name,
		                              BindingFlags.NonPublic |
		                              BindingFlags.Instance);
				
				method.Invoke (this, null);
		}
		
		//  <------- BOTOES DA TELA TEMA ------->
		
		void bt_tema1 ()
		{						
				// Unlike tema2–tema5, tema1 starts without a possoJogar check.
				Est.main.hidetema();
				Est.numTemaAtual = 1;
				Est.temaAtual = "tema1";
				
				// The background sprite is set to BG1–BG5 to match the theme number before
				// StartGame runs.
				GameObject.Find("bckTema").GetComponent<tk2dSprite>().SetSprite("BG1");				
				Est.main.StartGame();
		}

		void bt_tema2()
		{
			// Each later theme calls possoJogar with its name and an index one below its number
			// (tema2 → 0) and does nothing if refused.
			if (!Est.main.possoJogar ("tema2",0)) { return;	}
			Est.main.hidetema();
			Est.temaAtual = "tema2";
			Est.numTemaAtual = 2;
			
			GameObject.Find("bckTema").GetComponent<tk2dSprite>().SetSprite("BG2");				
			Est.main.StartGame();
		}

		void bt_tema3()
		{
			if (!Est.main.possoJogar ("tema3",1)) { return;	}
			Est.main.hidetema();
			Est.temaAtual = "tema3";
			Est.numTemaAtual = 3;
			
			GameObject.Find("bckTema").GetComponent<tk2dSprite>().SetSprite("BG3");				
			Est.main.StartGame();
		}

		void bt_tema4()
		{
			if (!Est.main.possoJogar ("tema4",2)) { return;	}		
			Est.main.hidetema();
			Est.temaAtual = "tema4";
			Est.numTemaAtual = 4;
			
			GameObject.Find("bckTema").GetComponent<tk2dSprite>().SetSprite("BG4");				
			Est.main.StartGame();
		}

		void bt_tema5()
		{
			if (!Est.main.possoJogar ("tema5",3)) { return;	}	
			Est.main.hidetema();
			Est.temaAtual = "tema5";
			Est.numTemaAtual = 5;
			
			GameObject.Find("bckTema").GetComponent<tk2dSprite>().SetSprite("BG5");				
			Est.main.StartGame();
		}

		void btVoltarTelaInicial()
		{
				Est.main.telaTema.SetActive(false);
				Est.main.boxMenuPrincipal.SetActive(true);
		}
		
		// <------------- ------->
		
		
		//  <------- BOTOES DO MENU-INICAL ------->
		void btPlay ()
		{
		}
		
		
		void btnShare ()
		{		
				// While tentouPublicar is set, further share clicks do nothing.
				if(Est.main.tentouPublicar)
				{
					return;
				}
				
		 		Est.main.ShareFacebook();
		}
		// <------------- ------->
		
		
		// BOTOES DA TELA DE PAUSE
		void btnConfirmaWord ()
		{		
				Est.main.confirmaPalavra ();		
				
		}
		
		void btnLimpaWord ()
		{		
				// Every selected bubble gets its normal look back before the typed word is
				// cleared.
				foreach (Bubble b in Est.main.selectedBubbles) b.RemoveSelecao ();
				Est.main.limpaDigitacao ();		
				
		}
		
		void btMenuScore ()
		{								
				Est.main.showtema();
				
				// Hides and disables the pause button so it can't be clicked from the menu. The
				// menu and pause exits differ only in the flag passed to VoltarMenuInicial.
				GameObject bt = GameObject.Find ("btPause");
				bt.collider.enabled = false;
				bt.renderer.enabled = false;
				Est.main.VoltarMenuInicial(false);
		
		}
		
		void btRankingScore ()
		{						
				Est.main.AbrirRanking ();
				GameObject bt = GameObject.Find ("btPause");
				bt.collider.enabled = false;
				bt.renderer.enabled = false;		
				Est.main.btRankingScore();
		}
		
		
		void btReplayScore ()
		{					
				Est.main.ReinciarJogo ();
		}
		
		void btPlayPause ()
		{				
				// Does the same as btPause: both call GerenciarPause(false).
				MenuDORLEZO ();
		}
		
		
		void btVoltarPause ()
		{				
				Est.main.showtema();
				GameObject bt = GameObject.Find ("btPause");
				bt.collider.enabled = false;
				bt.renderer.enabled = false;	
				Est.main.VoltarMenuInicial(true);
		}
		
		void btPause ()
		{						
			Est.main.GerenciarPause (false);		
		}
		
		
		//<---------- ------>
		void MenuDORLEZO ()
		{								
				Est.main.GerenciarPause (false);		
		}
		
		void btSom ()
		{		
			
				Debug.Log ("passouaqui");
				
				var spriteName = "";
				
				// The sprite is chosen from the state before toggling: if the audio is muted now,
				// it is about to sound, so the "on" icon is shown.
				if(Est.mainAudioSource.mute)
				{
						spriteName = "BTN-som";
				}else
				{
						spriteName = "BTN-som-off 1";
				}
			
				transform.GetComponent<tk2dSprite>().SetSprite(spriteName);
						
				// Each source is flipped on its own, so the three stay in step only if they
				// started with the same mute state.
				Est.mainAudioSource.mute = !Est.mainAudioSource.mute;
				Est.FXAudioSource.mute = !Est.FXAudioSource.mute;
				Est.BolhaFXAudioSource.mute = !Est.BolhaFXAudioSource.mute;
		}
		
		void btSair ()
		{				
				Debug.Log ("btSair ->"+ Est.jogoEmAndamento);
				Application.Quit();
		}
		
		
		void btFace ()
		{				
				Debug.LogWarning ("btFace " + PlayerPrefs.GetString ("idFacebook", string.Empty));
				// An idFacebook longer than one character counts as logged in, so this button logs
				// out; otherwise it connects. btRanking uses the same test.
				if (PlayerPrefs.GetString ("idFacebook", string.Empty).Length > 1) {
						Est.main.DeslogarFacebook ();
				} else {
						Est.main.ConectarFace ();
				}
		}

		void btrankVoltar()
		{
			Est.main.btrankVoltar();
		}

		void btSelTema_1()
		{
			ani.selectRank(1);
		}

		void btSelTema_2 ()
		{
			ani.selectRank(2);
		}

		void btSelTema_3()
		{
			ani.selectRank(3);
		}

		void btSelTema_4()
		{
			ani.selectRank(4);
		}

		void btSelTema_5()
		{
			ani.selectRank(5);
		}

		void btVoltarTrofeu () {
			Est.main.btVoltarTrofeu ();
		}

		void btVoltarTelaTema ()
		{
				Est.main.btVoltarTelaTema ();
		}

		void b_1 ()
		{
			// b_1 to b_10 show the "nome" entry of conquistasValores at index n − 1.
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[0]["nome"].ToString();
		}

		void b_2 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[1]["nome"].ToString();
		}

		void b_3 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[2]["nome"].ToString();
		}

		void b_4 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[3]["nome"].ToString();
		}

		void b_5 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[4]["nome"].ToString();
		}

		void b_6 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[5]["nome"].ToString();
		}

		void b_7 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[6]["nome"].ToString();
		}

		void b_8 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[7]["nome"].ToString();
		}

		void b_9 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[8]["nome"].ToString();
		}

		void b_10 ()
		{
			GameObject.Find("txtDescricaoTrofeu").GetComponent<tk2dTextMesh>().text = Main.conquistasValores[9]["nome"].ToString();
		}
		void btTrofeu ()
		{
				Est.main.btTrofeu ();
		}
		
		
		
		void btRanking ()
		{					
				if (PlayerPrefs.GetString ("idFacebook", string.Empty).Length > 1) {
						Est.main.AbrirRanking ();
						Est.main.btRanking ();				
				} else {
						Est.main.ConectarFace ();
				}
		}
		
		public void setTimeout (System.Action a, float tempo)
		{
				
				// The coroutine belongs to this component, so it stops if the button's GameObject
				// is disabled or destroyed before the delay ends.
				StartCoroutine (SETTIMEOUT (a, tempo));
		}
		
		public IEnumerator SETTIMEOUT (System.Action a, float tempo)
		{
				yield return new WaitForSeconds (tempo);
				a ();
		}
		// <------------- ------->
		
}
