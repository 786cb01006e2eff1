/*
 * Checks the game in play: each test starts a theme through Jogo.Joga, then spells words with
 * Jogo.Soletra, which taps the first unselected bubble of each letter. The tests cover scoring and
 * word replacement, wrong letters and confirmations, bonus bubbles, phase changes and saving, the
 * ten-phase run, hints, the clock alert, the end screen, challenges, pause, replay, the bomb,
 * debug keys and accented Spanish letters.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JogoTestes {

	/// <summary>
	/// Each bubble's "bolha" child carries the sprite whose name turns "bolha-select" on the hinted
	/// bubble.
	/// </summary>
	static tk2dSprite SpriteBolha(Bubble b) { return b.transform.Find("bolha").GetComponent<tk2dSprite>(); }

	[Fact]
	public void PalavraCompletaEstouraPontuaERiscaERepoe() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			var palavra = Est.main.palavrasNaTela[0];
			jogo.Soletra(palavra);
			// A spelled word's slot is expected to read "123", the value the other tests skip when
			// they pick words still to spell.
			Assert.Equal("123", Est.main.palavrasNaTela[0]);
			Assert.Equal("risco", Jogo.Obj("risco0").animation.tocando);
			Assert.Equal(Est.pontos.ToString(), Jogo.Texto("pontosT"));
			jogo.Faz("wait 1");
			Assert.Equal(49 - palavra.Length, Jogo.Bolhas().Length);
			jogo.Faz("wait 3");
			Assert.Equal(49, Jogo.Bolhas().Length);
			Assert.Equal(1f, Jogo.Obj("risco0").transform.Find("indOK").localScale.x);
		}
	}

	[Fact]
	public void LetraErradaEncerraATentativaComMenosCincoSegundos() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			var palavra = Est.main.palavrasNaTela[0];
			jogo.Soletra(palavra.Substring(0, 1));
			// Substring(7) strips the "bubble_" prefix, so "bubble_K" yields "K"; the pick is the
			// first free bubble whose letter, placed after the first letter typed, begins no word
			// on screen.
			var errada = Jogo.Bolhas().First(b => !b.selecionada && !Est.main.palavrasNaTela.Any(p => p.StartsWith(palavra[0] + b.name.Substring(7))));
			float antes = Est.tempoRestante;
			jogo.Soletra(errada.name.Substring(7));
			// A wrong letter costs five seconds; the extra tenth allows for clock time passing
			// during the tap.
			Assert.InRange(antes - Est.tempoRestante, 5f, 5.1f);
			Assert.False(errada.selecionada);
			Assert.Empty(Est.main.selectedBubbles);
			Assert.Equal("barra-nome-errado", Jogo.Sprite("imgBoxImg"));
			jogo.Faz("wait 1.1");
			Assert.Equal("", Est.main.palavraSendoDigitada);
			Assert.Equal("barra-nome", Jogo.Sprite("imgBoxImg"));
		}
	}

	[Fact]
	public void ConfirmarPalavraIncompletaCustaTempoELimparSoltaAsLetras() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			var palavra = Est.main.palavrasNaTela[0];
			jogo.Soletra(palavra.Substring(0, 2));
			float antes = Est.tempoRestante;
			jogo.Faz("click btnConfirmaWord");
			Assert.InRange(antes - Est.tempoRestante, 5f, 5.1f);
			jogo.Faz("wait 1.1");
			Assert.Equal("", Est.main.palavraSendoDigitada);
			Assert.DoesNotContain(Jogo.Bolhas(), b => b.selecionada);
			jogo.Soletra(palavra.Substring(0, 2));
			// Clearing frees the selected letters in the same way, so the full word can still be
			// spelled afterwards.
			jogo.Faz("click btnLimpaWord", "wait 1.1");
			Assert.Equal("", Est.main.palavraSendoDigitada);
			Assert.DoesNotContain(Jogo.Bolhas(), b => b.selecionada);
			jogo.Soletra(palavra);
			Assert.Equal("123", Est.main.palavrasNaTela[0]);
		}
	}

	[Fact]
	public void BolhasDeBonusMudamPontosETempo() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			var palavra = Est.main.palavrasNaTela[0];
			jogo.Soletra(palavra.Substring(0, palavra.Length - 1));
			float antes = Est.tempoRestante;
			jogo.Soletra(palavra.Substring(palavra.Length - 1));
			int pontos = 0;
			// Starts one frame below zero so the expected total allows for one frame of clock
			// running during the last tap.
			float tempo = -Motor.QUADRO;
			foreach (var b in Jogo.Bolhas().Where(b => b.selecionada)) {
				var icone = b.transform.Find("bonus").GetComponent<tk2dSprite>();
				var tipo = icone.color.a > 0 ? icone.spriteName : "";
				// Each letter scores 2 points on mais_pontos, -2 on menos_pontos and 1 otherwise,
				// and a hidden icon (alpha 0) counts as plain; a three-letter word with one
				// mais_tempo bubble expects 3 points and 5 s minus a frame.
				pontos += tipo == "mais_pontos" ? 2 : tipo == "menos_pontos" ? -2 : 1;
				tempo += tipo == "mais_tempo" ? 5 : tipo == "menos_tempo" ? -5 : 0;
			}
			Assert.Equal(pontos, Est.pontos);
			Assert.Equal(antes + tempo, Est.tempoRestante, 2);
		}
	}

	[Fact]
	public void CincoPalavrasPassamDeFaseSalvamETemaDoisAbreNoNivelTres() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			for (int i = 0; i < 5; i++) {
				jogo.Soletra(Est.main.palavrasNaTela[i]);
				jogo.Faz("wait 1");
			}
			// Five words move the game to phase 2 and save level 2 at once.
			Assert.Equal(2, Est.faseAtual);
			Assert.Equal("2", Jogo.Texto("txtNumFase"));
			Assert.Contains("\"level\":2", PlayerPrefs.GetString("dados"));
			jogo.Faz("wait 3");
			Assert.Equal(5, Est.main.palavrasNaTela.Count(p => p != "123"));
			Assert.False(Est.paused);
			jogo.Soletra(Est.main.palavrasNaTela[0]);
			jogo.Faz("key Z");
			Assert.Equal("AvisoTema", Jogo.Obj("plcAvisoTema").animation.tocando);
			// Pausing and backing out reaches the theme screen, where theme 2 is now open and
			// theme 3 is still locked.
			jogo.Faz("wait 5", "click btPause", "wait 1", "click btVoltarPause", "wait 2");
			Assert.Equal(0f, Jogo.Trancado(2));
			Assert.Equal(1f, Jogo.Trancado(3));
			jogo.Faz("click bt_tema2", "wait 1");
			Assert.Equal("tema2", Est.temaAtual);
		}
	}

	[Fact]
	public void AsDezFasesSoletradasTerminamNaTelaDePontos() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			for (int fase = 1; fase <= 10; fase++) {
				// ToList copies the list because spelling a word replaces its slot in
				// palavrasNaTela.
				foreach (var palavra in Est.main.palavrasNaTela.ToList()) {
					jogo.Soletra(palavra);
					jogo.Faz("wait 2");
				}
				// The extra 2.5 s between phases lets the next phase's words be dealt before the
				// loop reads them; the tenth phase ends the game instead.
				if (fase < 10) jogo.Faz("wait 2.5");
			}
			// The count starts 0.36 s after the game is over, and a challenge that it wins adds to the points.
			while (Est.jogoEmAndamento) jogo.Faz("wait 0.1");
			Assert.Equal(11, Est.faseAtual);
			var pontos = Est.pontos.ToString();
			jogo.Faz("wait 5");
			Assert.Equal(pontos, Jogo.Texto("txtPontosFinal"));
		}
	}

	[Fact]
	public void AjudaPiscaABolhaDaProximaLetra() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			char letra = Est.main.palavrasNaTela[0][0];
			// After 8.2 s with no input, exactly one bubble shows the selected sprite: the one for
			// the first word's first letter, which is still not selected itself.
			jogo.Faz("wait 8.2");
			var piscando = Jogo.Bolhas().Where(b => SpriteBolha(b).spriteName == "bolha-select").ToList();
			Assert.Single(piscando);
			Assert.Equal("bubble_" + letra, piscando[0].name);
			Assert.False(piscando[0].selecionada);
		}
	}

	[Fact]
	public void RelogioAlertaEFimDeJogoContaOsPontosComEstrelas() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			jogo.Soletra(Est.main.palavrasNaTela[0]);
			jogo.Faz("wait 1");
			jogo.Soletra(Est.main.palavrasNaTela[1]);
			while (Est.tempoRestante > 20f) jogo.Faz("key A");
			jogo.Faz("wait " + (Est.tempoRestante - 3f));
			Assert.True(Est.main.comecouAlerta);
			Assert.NotEqual(Color.white, Jogo.Obj("boxRelogio").GetComponentInChildren<tk2dSprite>().color);
			// A challenge that the count wins adds to the points after it.
			int pontos = Est.pontos;
			jogo.Faz("wait 5");
			Assert.False(Est.jogoEmAndamento);
			Assert.True(Est.main.fundoFase.activeSelf);
			Assert.Equal("Score", Jogo.Obj("plcScore").animation.tocando);
			jogo.Faz("wait 5");
			Assert.Equal(pontos.ToString(), Jogo.Texto("txtPontosFinal"));
			// The stars follow the final points: estrela1 shows from 4 and estrela3 from 12, so a
			// score of 7 shows the first and hides the third.
			Assert.Equal(pontos >= 4 ? 1f : 0f, Jogo.Obj("estrela1").GetComponent<tk2dSprite>().color.a);
			Assert.Equal(pontos >= 12 ? 1f : 0f, Jogo.Obj("estrela3").GetComponent<tk2dSprite>().color.a);
			// Saved points never go below zero, so a score of -3 is expected as "pontos":0.
			Assert.Contains("\"pontos\":" + System.Math.Max(pontos, 0), PlayerPrefs.GetString("dados"));
		}
	}

	[Fact]
	public void DesafioGanhoDaQuinhentosPontosEMostraAFaixa() {
		using (var jogo = new Jogo()) {
			// With the stored play count at 9, starting a theme is expected to win conq9 at once,
			// giving 500 points and a banner that slides from y 0 to y 300.
			PlayerPrefs.SetInt("joguevezes", 9);
			jogo.Joga();
			Assert.Equal(500, Est.pontos);
			Assert.Equal(1, PlayerPrefs.GetInt("conq9"));
			Assert.Equal("jogue-x-vezes", Jogo.Obj("conquistaImg").GetComponent<tk2dSprite>().spriteName);
			Assert.Equal(0f, Jogo.Obj("boxConquistasup").transform.localPosition.y, 1);
			jogo.Faz("wait 3");
			Assert.Equal(300f, Jogo.Obj("boxConquistasup").transform.localPosition.y, 1);
		}
	}

	[Fact]
	public void DesafioDeDezPalavrasEGanhoNaDecimaPalavra() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			// Plays again until the deal holds this challenge.
			while (!new[] { Est.main.txtObj1, Est.main.txtObj2, Est.main.txtObj3 }.Any(t => t.GetComponent<tk2dTextMesh>().text == "Forme 10 palavras")) {
				jogo.FimDeJogo();
				jogo.Faz("click btReplayScore", "wait 2");
			}
			for (int palavra = 1; palavra <= 10; palavra++) {
				jogo.Soletra(Est.main.palavrasNaTela.First(p => p != "123"));
				// The fifth word also ends the phase, so its wait is longer in order to reach the
				// new deal.
				jogo.Faz(palavra == 5 ? "wait 4.5" : "wait 2");
				// conq1 stays 0 through the ninth word and becomes 1 on the tenth.
				Assert.Equal(palavra < 10 ? 0 : 1, PlayerPrefs.GetInt("conq1"));
			}
		}
	}

	[Fact]
	public void PausaParaORelogioEVoltaPeloBotaoEPeloEscape() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			jogo.Faz("click btPause");
			Assert.True(Est.paused);
			Assert.Equal("Objetivos", Jogo.Obj("plcObjetivos").animation.tocando);
			float tempo = Est.tempoRestante;
			jogo.Faz("wait 2");
			Assert.Equal(tempo, Est.tempoRestante);
			jogo.Faz("click btPlayPause", "wait 1");
			Assert.False(Est.paused);
			Assert.False(Est.main.fundoFase.activeSelf);
			jogo.Faz("key Escape");
			Assert.True(Est.paused);
			jogo.Faz("click MenuDORLEZO", "wait 1");
			Assert.False(Est.paused);
			// Leaving from the pause menu ends the game and brings back the home screen at x 0
			// with the opening music.
			jogo.Faz("key Escape", "wait 1", "click btVoltarPause", "wait 4");
			Assert.False(Est.jogoEmAndamento);
			Assert.Equal(0f, Jogo.Obj("telaInicial").transform.position.x);
			Assert.Equal("Abertura", Est.mainAudioSource.clip.name);
			jogo.Faz("key Escape", "wait 2");
			Assert.Equal("telInicial", Est.currentTela);
		}
	}

	[Fact]
	public void TelaDePontosLevaAoMenuEJogaDeNovo() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			jogo.FimDeJogo();
			jogo.Faz("click btReplayScore", "wait 2");
			Assert.True(Est.jogoEmAndamento);
			Assert.Equal(49, Jogo.Bolhas().Length);
			jogo.FimDeJogo();
			jogo.Faz("click btMenuScore", "wait 2");
			Assert.Equal(0f, Jogo.Obj("telaInicial").transform.position.x);
			Assert.False(Jogo.Obj("btPause").collider.enabled);
			jogo.Faz("click bt_tema1", "wait 1");
			Assert.True(Est.jogoEmAndamento);
		}
	}

	[Fact]
	public void BombaContaAsTentativasEExplode() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			jogo.Faz("key B", "wait 1");
			var bomba = Jogo.Bolhas().Single(b => b.transform.Find("bonus").GetComponent<tk2dSprite>().spriteName == "bomba");
			// Key B places a single bomb bubble showing 3; each confirm counts it down by one.
			Assert.Equal("3", bomba.transform.Find("txtBomba").GetComponent<tk2dTextMesh>().text);
			jogo.Faz("click btnConfirmaWord", "wait 1", "click btnConfirmaWord", "wait 1");
			Assert.Equal("1", bomba.transform.Find("txtBomba").GetComponent<tk2dTextMesh>().text);
			float antes = Est.tempoRestante;
			jogo.Faz("click btnConfirmaWord", "wait 1");
			// The third confirm costs 11 s in all, and the bomb is destroyed, which Unity's
			// overloaded == reports as null.
			Assert.Equal(antes - 11f, Est.tempoRestante, 0);
			Assert.True(bomba == null);
		}
	}

	[Fact]
	public void TeclasDeDepuracao() {
		using (var jogo = new Jogo()) {
			jogo.Joga();
			float antes = Est.tempoRestante;
			jogo.Faz("key Q");
			// Precision 0 rounds both values to whole seconds before comparing them.
			Assert.Equal(antes + 10f, Est.tempoRestante, 0);
			jogo.Faz("key A", "key A");
			Assert.Equal(antes - 10f, Est.tempoRestante, 0);
			var palavra = Est.main.palavrasNaTela[0];
			jogo.Soletra(palavra.Substring(0, 1));
			jogo.Faz("key W");
			Assert.Equal(palavra.Substring(0, 2), Est.main.palavraSendoDigitada);
			jogo.Faz("key Z");
			Assert.Equal(2, Est.faseAtual);
		}
	}

	[Fact]
	public void JogoEmEspanholComLetraAcentuada() {
		using (var jogo = new Jogo()) {
			jogo.Joga(-200);
			// A character above 'z' marks an accented letter, and Soletra finds that letter's
			// bubble by the same character.
			var palavra = Est.main.palavrasNaTela.First(p => p.Any(c => c > 'z'));
			jogo.Soletra(palavra);
			Assert.Contains("123", Est.main.palavrasNaTela);
			Assert.DoesNotContain(palavra, Est.main.palavrasNaTela);
		}
	}
}
