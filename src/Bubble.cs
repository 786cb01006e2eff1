/*
 * Drives one letter bubble on the board: it picks a bonus type, moves in by physics or by a
 * scripted fall, checks a click against the words on screen, and pops with score and time changes.
 * The letter is read from the GameObject name after the first '_'. tipoBonus is set by StartBubble
 * or StartBubbleBomba and indexes both the sprite switch and the listaDePontos/listaDeTempo
 * tables. Shared game state comes through Est.main and Est's static fields. Selected bubbles go
 * into Est.main.selectedBubbles and are reset through RemoveSelecao.
 */
using UnityEngine;

public class Bubble : MonoBehaviour
{		
		/// <summary>
		/// Set only by StartBubble for new bubbles. While it is true, Update moves the bubble down
		/// by script, and it is cleared once the bubble reaches y 270.
		/// </summary>
		bool deveSerEmpurrada;
		public bool selecionada;		
		int tipoBonus;
		public tk2dSprite iconeBonus;
		public bool piscapisca;
		public bool cooldDownCollider;
		/// <summary>
		/// Guards MeRemove so a bubble is scored and destroyed once, even if removal is asked for
		/// again during its half-second fade.
		/// </summary>
		bool vouMorrer;
		static System.Action cp;			
		public string segundaLetra = string.Empty;
		
		// Use this for initialization
		void Start ()
		{				
				// A child named "bonus" must exist. The icon starts fully opaque, and case 0 of
				// configuraVisualOriginalBolha hides it later by setting alpha to 0.
				iconeBonus = transform.FindChild ("bonus").GetComponent<tk2dSprite> ();				
				iconeBonus.color = new Color (1, 1, 1, 1);
		}				
	
		/// <summary>
		/// Drops by one on each decresceBomba call, so the bomb goes off on the third call, when it
		/// falls from 1 to 0.
		/// </summary>
		int turnoBomba = 3;
		
		public void decresceBomba()
		{
				turnoBomba--;
				transform.FindChild("txtBomba").GetComponent<tk2dTextMesh>().text = turnoBomba.ToString();
				
				if(turnoBomba < 1)
				{
						// A selected bomb is spared this time. Its counter keeps falling, so the
						// next call goes below 1 again and tries once more.
						if(selecionada) return;
						Est.main.adicionaTempo(-5);
						MeRemove(true, true);
						
						var efeito = (GameObject) Instantiate(Est.main.efeitoBomba, transform.position, Quaternion.identity); 				
						efeito.transform.parent = Est.plcBubbles.transform;
				}
		}	
		
		/// <summary>
		/// Indexed by tipoBonus 0–5: type 1 gives 2 points, type 2 gives 1 point and +5 time, type
		/// 3 gives −2 points, and type 4 gives 1 point and −5 time.
		/// </summary>
		float[] listaDePontos = new float[]  								 {1, 2, 1,-2, 1, 1};
		float[] listaDeTempo =  								 			 {0, 0, 5, 0,-5, 0};
		
		public void configuraVisualOriginalBolha()
		{				
				
				// Types 1–2 use the positive sprite and 3–5 the negative one. Type 5 leaves the
				// icon sprite unchanged.
				switch (tipoBonus)
				{
				case 0:					
						transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-normal");						
						iconeBonus.color = new Color (1, 1, 1, 0);
						break;
				case 1:
						transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-positiva");
						iconeBonus.SetSprite ("mais_pontos");
						break;
				case 2:
						transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-positiva");
						iconeBonus.SetSprite ("mais_tempo");
						break;
				case 3:
						transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-negativa");						
						iconeBonus.SetSprite ("menos_pontos");
						break;
				case 4:
						transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-negativa");
						iconeBonus.SetSprite ("menos_tempo");						
						break;
				case 5:
						transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-negativa");						
						break;
				}
		}
		
		/// <summary>
		/// Launches the bubble as a bomb with a random push. After 0.1 s it makes the collider
		/// solid and flags the Bomba component on the "bolha" child.
		/// </summary>
		public void StartBubbleBomba ()
		{
				rigidbody.isKinematic = false;
				rigidbody.AddRelativeForce (new Vector3 (Random.Range (-0.5f, 0.5f), Random.Range (-0.5f, 0.5f), 0) * 50000);		
			tipoBonus = 5;
			configuraVisualOriginalBolha();	
			
			Est.main.setTimeout(()=>
			{	
				collider.isTrigger = false;
				transform.FindChild ("bolha").GetComponent<Bomba> ().souBomba = true;
			},0.1f);
		}
		
		public void StartBubble(bool deCima = true, bool novasBubbles = false) {				
				float delay = 0.1f;
				if (deCima) {
						delay = 0.5f;
				}
			

				// sort is 0–100 (101 values): 0–8 gives type 1 or 2, 9–10 gives type 3 or 4, and
				// 11–100 gives type 0. That makes about 9% bonus bubbles and 2% penalty bubbles.
				int sort = Random.Range(0,101);
				if(sort <= 10)
				{
						if(sort <= 8)
						{
							tipoBonus = Random.Range(1, 3);												
						}else
						{
							tipoBonus = Random.Range(3, 5);																						
						}
				}else
				{					
						tipoBonus = 0;										
				}
						
				// Other bubbles get a physics push at once, straight down if deCima. New bubbles
				// get a solid collider and slide down in Update first.
				if (!novasBubbles) {										
						rigidbody.isKinematic = false;
						if (deCima) {
								rigidbody.AddRelativeForce (Vector3.down * 10000);							
						} else {
								rigidbody.AddRelativeForce (new Vector3 (Random.Range (-0.5f, 0.5f), Random.Range (-0.5f, 0.5f), 0) * 50000);							
						}				
				} else {															
						collider.isTrigger = false;
						deveSerEmpurrada = true;
						
				}				
				
				
				configuraVisualOriginalBolha();
				
				Est.main.setTimeout (() => {						
				}, delay);				
		}
		
		public void MeSeleciona() {
				Est.main.paraAjuda ();
				Est.main.ContagemAjuda ();
				var acabou = false;
				bool combina = true;
				// The clicked letter is added to the text typed so far. The loop stops at the
				// first on-screen word that starts with this attempt, and acabou is true when the
				// attempt spells that whole word.
				var tentativa = Est.main.palavraSendoDigitada + name.Split ('_') [1];
				for (int j = 0; j < Est.main.palavrasNaTela.Count; j++) {
						var letrasPalavra = Est.main.palavrasNaTela [j].ToCharArray ();				
						acabou = tentativa.Length == letrasPalavra.Length;
						combina = true;
						if (tentativa.Length <= letrasPalavra.Length) {
								for (int i = 0; i < tentativa.Length; i++) {
										if (tentativa [i] == letrasPalavra [i]) {
												if (!acabou) {
														// Runs for every index of a shorter attempt, so for
														// a matching prefix the last write is the letter
														// right after it; e.g. "CA" against "CASA" leaves
														// 'S'.
														Est.proximaLetra = letrasPalavra [i + 1];
												}
										} else {
												combina = false;													
										}
								}
						} else {												
								combina = false;
						}
						if (combina) {
							break;
						}
				}   
				var nomeBolhaSelecionada = name.Split ('_') [1].ToLower ();
				if (combina) {
						
						var indiceSom = 0;
						
						// Accented vowels and ñ are folded to their plain letter so the ASCII byte
						// below gives a 0–25 sound index; e.g. "é" becomes "e", and 101 − 97 = 4.
						if (nomeBolhaSelecionada == "á") {
								nomeBolhaSelecionada = "a";
						}
						
						if (nomeBolhaSelecionada == "é") {
								nomeBolhaSelecionada = "e";
						}
						if (nomeBolhaSelecionada == "í") {
								nomeBolhaSelecionada = "i";
						}
						if (nomeBolhaSelecionada == "ó") {
								nomeBolhaSelecionada = "o";
						}
						if (nomeBolhaSelecionada == "ú") {
								nomeBolhaSelecionada = "u";
						}
						
						if (nomeBolhaSelecionada == "ñ") {
								nomeBolhaSelecionada = "n";
						}
						
						if (nomeBolhaSelecionada == "a") {
								Est.main.TestaConquistasTipo("letra");
						} 
						
						indiceSom = System.Text.Encoding.ASCII.GetBytes (nomeBolhaSelecionada) [0];
						
						indiceSom = indiceSom - 97;
						
						// ñ uses the last Spanish clip instead of the index for n.
						if (name.Split ('_') [1].ToLower () == "ñ") {							
								indiceSom = Est.somAlfabetoSpanish.Length - 1;
						}
						
						if(Est.main.linguaAtual == "English") 
						{
							Est.BolhaFXAudioSource.PlayOneShot(Est.somAlfabetoEnglish[indiceSom]);
						}						
						if(Est.main.linguaAtual == "Spanish") 
						{
							Est.BolhaFXAudioSource.PlayOneShot(Est.somAlfabetoSpanish[indiceSom]);
						}						
						
						var efeito = (GameObject) Instantiate (Est.main.efeitoClick, transform.position + Vector3.back * 20, Quaternion.identity); 				
						efeito.transform.parent = Est.plcBubbles.transform;
				
				} else {										
						// A letter that fits no word shows the negative effect and ends the
						// current word through confirmaPalavra, without selecting this bubble.
						var efeito = (GameObject) Instantiate (Est.main.efeitoNegativo, transform.position + Vector3.back * 20, Quaternion.identity);				
						efeito.transform.parent = Est.plcBubbles.transform;
						Est.main.confirmaPalavra ();
						return;
				}
				selecionada = true;	
				// Passes the letter in its original case, not the lowered one used to pick the
				// sound.
				Est.main.digitaLetra (name.Split ('_') [1]);					
				Est.main.selectedBubbles.Add (this);				
				transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-select");
				if (acabou) {
						Est.main.confirmaPalavra ();
				}
		}
		
		/// <summary>
		/// Decomposes to FormD, drops nonspacing marks, then recomposes, so "ñá" becomes "na". An
		/// empty string comes back as it is.
		/// </summary>
		public string RemoveDiacritics(string text) 
		{
		    if ( text.Length > 0 ){            
		        char[] chars = new char[text.Length];
		        int charCount = 0;
		        
		        text = text.Normalize(System.Text.NormalizationForm.FormD);
		        
		        for(int i = 0; i < text.Length; ++i){
		            char c = text[i];                           
		            if(System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) !=
		             System.Globalization.UnicodeCategory.NonSpacingMark)
		                chars[charCount++] = c;
		        }                
		        
		        return new string(chars, 0, charCount).Normalize (System.Text.NormalizationForm.FormC);
		    }
		    else
		        return text;
		}
		
		/// <summary>
		/// Each call switches between the highlighted sprite with the help sound and the normal
		/// look, so repeated calls make the bubble blink.
		/// </summary>
		public void piscaBolha() {
				if (piscapisca) {						
						Est.FXAudioSource.PlayOneShot(Est.somAjuda);								
						piscapisca = false;
						transform.FindChild ("bolha").GetComponent<tk2dSprite> ().SetSprite ("bolha-select");						
				} else {						
						piscapisca = true;
						RemoveSelecao();										
				}
		}
		
		void OnMouseDown() {
				// Clicks are ignored while paused, on a bubble that is already selected, or once
				// 14 letters are typed.
				if (Est.paused) 
				{
						return;
				}	
				if (selecionada) 
				{
						return;					
				}								
				if(Est.main.palavraSendoDigitada.Length >= 14)
				{
						return;
				}
				MeSeleciona (); 				
		}
		
		public void MeRemove (bool explosao = false, bool bomba = false)
		{
				
				
				// Plays the pop animation and effect now, destroys the object 0.5 s later, and
				// applies this type's point and time values. Popping a bomb also calls
				// limpaBombas.
				if(vouMorrer)
						return;
				
				vouMorrer = true;
				
	
				Est.main.setTimeout (() => {
						Destroy (gameObject);
				}, 0.5f);	
			
				var efeito = (GameObject) Instantiate (Est.main.efeitoBolhaBoa, transform.position, Quaternion.identity); 				
				efeito.transform.parent = Est.plcBubbles.transform;
			
				Est.FXAudioSource.PlayOneShot (Est.somBolhaEstourando);				
					animation.Play ("bolhaSumindo");
		
					if (tipoBonus == 5) {
								Est.main.limpaBombas();
							}
					
					Est.main.adicionaPontos (listaDePontos [tipoBonus]);
					Est.main.adicionaTempo (listaDeTempo [tipoBonus]);
					
					if(tipoBonus == 2){
							Est.main.TestaConquistasTipo("bolhastempo");
					}
				
		}	
			
		public void RemoveSelecao ()
		{				
				selecionada = false;
				configuraVisualOriginalBolha();
		}
		
		
		
		// Update is called once per frame
		void Update ()
		{				
				// New bubbles fall at 200 units per second until y 270. From then on, each frame
				// keeps physics and a solid collider on, and the one downward push happens only on
				// the frame deveSerEmpurrada is cleared.
				if (deveSerEmpurrada) {
						transform.position += Vector3.down * 200 * Time.deltaTime;						
				}
		
				if (transform.position.y <= 270) {										
						rigidbody.isKinematic = false;
						collider.isTrigger = false;
						if (deveSerEmpurrada) {
								rigidbody.AddRelativeForce (Vector3.down * 10000);
						}
						deveSerEmpurrada = false;
				}	
		}
}
