/*
 * Opens the trophy screen with only conq2 marked as earned, then checks each bubble's sprite,
 * position and animation, the description shown on a click, and the return to the start screen.
 */
using UnityEngine;
using Xunit;

public class TrofeusTestes {

	static GameObject Bolha(int n) { return Jogo.Obj("b_" + n); }
	static string Conquista(int n) { return Bolha(n).transform.Find("bolha").Find("conq").GetComponent<tk2dSprite>().spriteName; }

	[Fact]
	public void TrofeusMostramOsGanhosEOsNomesEVoltam() {
		using (var jogo = new Jogo()) {
			PlayerPrefs.SetInt("conq2", 1);
			jogo.Faz("click btTrofeu", "wait 3");
			Assert.Equal("telatrofeus", Est.currentTela);
			// With conq2 set, bubble b_3 shows the earned sprite, while b_1 keeps the unearned
			// one.
			Assert.Equal("estoure-x-bolhas2", Conquista(3));
			Assert.Equal("chegue-ao-level-X", Conquista(1));
			Assert.Equal(-330f, Bolha(1).transform.position.x, 1);
			Assert.True(Bolha(10).animation.isPlaying);
			jogo.Faz("click b_3");
			Assert.Equal("Estoure 10 Bolhas", Jogo.Texto("txtDescricaoTrofeu"));
			jogo.Faz("wait 1", "click btVoltarTrofeu", "wait 2");
			Assert.Equal("telInicial", Est.currentTela);
			// Leaving the screen stops the bubble animations.
			Assert.False(Bolha(1).animation.isPlaying);
		}
	}
}
