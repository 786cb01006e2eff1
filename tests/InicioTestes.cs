/*
 * Runs end-to-end checks of the opening and theme screens, each driven by Jogo command strings in
 * a fresh Jogo. They cover the start-up music, saved data and session events, choosing a language
 * by dragging btPlay onto a flag, theme locks, sound toggling, back navigation and the quit
 * prompt.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class InicioTestes {

	[Fact]
	public void InicioTocaMusicaSalvaProgressoEAbreSessao() {
		using (var jogo = new Jogo()) {
			jogo.Faz("wait 2");
			Assert.Equal("Abertura", Est.mainAudioSource.clip.name);
			Assert.True(Est.mainAudioSource.isPlaying);
			Assert.Contains("\"tema5\"", PlayerPrefs.GetString("dados"));
			Assert.Equal("BTN-facebook", Jogo.Sprite("btFace"));
			// The English flag sits at x 200, the same target that the drag tests use.
			Assert.Equal(200f, Jogo.Obj("btUSA").transform.position.x, 1);
			Assert.Contains("Flurry onStartSession", jogo.log.ToString());
			Assert.Contains("Flurry logEvent AbrirJogo", jogo.log.ToString());
		}
	}

	[Theory]
	[InlineData(200, "English")]
	[InlineData(-200, "Spanish")]
	public void ArrastarAteABandeiraEscolheALingua(int x, string lingua) {
		using (var jogo = new Jogo()) {
			// The last number of the drag is the flag's x; afterwards only theme 1 is expected
			// open, with lock alpha 0.
			jogo.Faz("wait 2", "drag btPlay 0 " + x, "wait 2");
			Assert.Equal("telatema", Est.currentTela);
			Assert.Equal(lingua, Est.main.linguaAtual);
			Assert.Equal(lingua, Jogo.Sprite("flagL1"));
			Assert.Equal(lingua + "_2", Jogo.Obj("bt_tema2").transform.Find("tema").GetComponent<tk2dSprite>().spriteName);
			Assert.Equal(1f, Jogo.Trancado(2));
			Assert.Equal(0f, Jogo.Trancado(1));
		}
	}

	[Fact]
	public void ArrastarSemChegarABandeiraNaoEscolhe() {
		using (var jogo = new Jogo()) {
			// Stopping at x 60, short of either flag, leaves currentTela at its empty starting
			// value.
			jogo.Faz("wait 2", "drag btPlay 0 60", "wait 2");
			Assert.Equal("", Est.currentTela);
		}
	}

	[Fact]
	public void TemaTrancadoNaoComecaETemaAbertoComecaOJogo() {
		using (var jogo = new Jogo()) {
			// Clicking the locked theme 2 keeps the theme screen; theme 1 then deals five words,
			// 49 bubbles and its own music.
			jogo.Faz("wait 2", "drag btPlay 0 200", "wait 2", "click bt_tema2", "wait 1");
			Assert.Equal("telatema", Est.currentTela);
			jogo.Faz("click bt_tema1", "wait 1");
			Assert.Equal("game", Est.currentTela);
			Assert.Equal(5, Est.main.palavrasNaTela.Count);
			// The words panel lists each word on screen on its own line, with a newline after the
			// last one as well.
			Assert.Equal(string.Join("\n", Est.main.palavrasNaTela) + "\n", Jogo.Texto("txtPalavrasAMontar"));
			Assert.Equal(49, Jogo.Bolhas().Length);
			Assert.Equal("3:58", Jogo.Texto("tempoT"));
			Assert.Equal("Fazenda", Est.mainAudioSource.clip.name);
			Assert.NotEqual("", Est.main.txtObj3.GetComponent<tk2dTextMesh>().text);
			foreach (var palavra in Est.main.palavrasNaTela)
				Assert.Contains(palavra + "\n", File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "Resources", "English_tema1.txt")));
		}
	}

	[Fact]
	public void SomLigaEDesliga() {
		using (var jogo = new Jogo()) {
			jogo.Faz("click btSom");
			// One click mutes all three audio sources and swaps the button sprite; the second
			// click restores both.
			Assert.True(Est.mainAudioSource.mute && Est.FXAudioSource.mute && Est.BolhaFXAudioSource.mute);
			Assert.Equal("BTN-som-off 1", Jogo.Sprite("btSom"));
			jogo.Faz("wait 1", "click btSom");
			Assert.False(Est.mainAudioSource.mute);
			Assert.Equal("BTN-som", Jogo.Sprite("btSom"));
		}
	}

	[Fact]
	public void VoltarDaTelaTemaPeloBotaoEPeloEscape() {
		using (var jogo = new Jogo()) {
			jogo.Faz("wait 2", "drag btPlay 0 200", "wait 2", "click btVoltarTelaTema", "wait 2");
			Assert.Equal("telInicial", Est.currentTela);
			jogo.Faz("drag btPlay 0 -200", "wait 2");
			Assert.Equal("Spanish", Est.main.linguaAtual);
			// Escape on the theme screen returns home, just as the back button does.
			jogo.Faz("key Escape", "wait 2");
			Assert.Equal("telInicial", Est.currentTela);
		}
	}

	[Fact]
	public void VoltarTelaInicialEscondeOsTemas() {
		using (var jogo = new Jogo()) {
			jogo.Faz("wait 2", "drag btPlay 0 200", "wait 2", "click btVoltarTelaInicial");
			Assert.False(Est.main.telaTema.activeSelf);
			Assert.True(Est.main.boxMenuPrincipal.activeSelf);
		}
	}

	[Fact]
	public void EscapeNoInicioPerguntaAntesDeSair() {
		using (var jogo = new Jogo()) {
			// Answering "Não" to the prompt keeps the game running; only "Sim" sets Motor.saindo
			// and closes the session in the log.
			jogo.Faz("wait 1", "key Escape", "answer Não", "wait 1");
			Assert.False(Motor.saindo);
			jogo.Faz("key Escape", "answer Sim");
			Assert.True(Motor.saindo);
			Assert.Contains("Flurry onEndSession", jogo.log.ToString());
		}
	}

	[Fact]
	public void BotaoSairEncerra() {
		using (var jogo = new Jogo()) {
			jogo.Faz("click btSair");
			Assert.True(Motor.saindo);
		}
	}
}
