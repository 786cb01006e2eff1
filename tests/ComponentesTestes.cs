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
			Motor.Quadro();
			Assert.Equal(new Color(1f, 0f, 0f, 1f), texto.color);
			Assert.Equal(new Vector3(2f, 2f, 1f), sprite.meshScale);
		}
	}
}
