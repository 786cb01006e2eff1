/*
 * Checks three components one at a time inside a fresh Jogo, using Motor.Quadro: the animation
 * adapter pushing its colour and rebuilding the sprite, the slider clamp that waits on the pause
 * flag, and MouseOver following clicks.
 */
using UnityEngine;
using Xunit;

public class ComponentesTestes {

	[Fact]
	public void AdaptadorEmpurraCorDoTextoEReconstroiSprite() {
		using (new Jogo()) {
			var g = new GameObject("adaptado");
			var texto = g.AddComponent<tk2dTextMesh>();
			var sprite = g.AddComponent<tk2dSprite>();
			var adaptador = g.AddComponent<tk2dAnimationAdapter>();
			Motor.Quadro();
			adaptador.textColor = new Color(1f, 0f, 0f, 1f);
			sprite.scale = new Vector3(2f, 2f, 1f);
			// The values are set between two Motor.Quadro calls, so the asserts see only what the
			// adapter did on the second.
			Motor.Quadro();
			Assert.Equal(new Color(1f, 0f, 0f, 1f), texto.color);
			Assert.Equal(new Vector3(2f, 2f, 1f), sprite.meshScale);
		}
	}

	[Fact]
	public void ButtonSliderFicaNaFaixaSoSemPausa() {
		using (new Jogo()) {
			var g = new GameObject("slider");
			g.AddComponent<ButtonSlider>();
			g.transform.position = new Vector3(20f, 3f, 4f);
			Motor.Quadro();
			Assert.Equal(new Vector3(20f, 3f, 4f), g.transform.position);
			// Until this point the pause flag keeps the value the Jogo reset gave it, and the
			// slider leaves (20, 3, 4) alone.
			Est.paused = false;
			Motor.Quadro();
			Assert.Equal(new Vector3(5f, 0f, 0f), g.transform.position);
		}
	}

	[Fact]
	public void MouseOverSegueOPonteiro() {
		using (var jogo = new Jogo()) {
			jogo.Faz("wait 2", "click btUSA");
			Assert.True(Jogo.Obj("btUSA").GetComponent<MouseOver>().isOver);
			Assert.False(Jogo.Obj("btSpain").GetComponent<MouseOver>().isOver);
			jogo.Faz("click btSpain");
			Assert.False(Jogo.Obj("btUSA").GetComponent<MouseOver>().isOver);
			Assert.True(Jogo.Obj("btSpain").GetComponent<MouseOver>().isOver);
		}
	}
}
