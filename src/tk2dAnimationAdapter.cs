/*
 * Keeps tk2d sprite and text-mesh rendering in step with changed values, in both edit mode and
 * play mode. On each LateUpdate, a sprite whose color or scale differs from the cached copy is
 * rebuilt. A text mesh is given textColor and textScale and committed only when it differs from
 * them. Start fills these values from the components.
 */
using UnityEngine;

[ExecuteInEditMode]
public class tk2dAnimationAdapter: MonoBehaviour {

	tk2dBaseSprite sprite = null;
	tk2dTextMesh textMesh = null;
	Color color = Color.white;
	Vector3 scale = Vector3.one;

	public Color textColor = Color.white;
	public Vector3 textScale = Vector3.one;

  	void Start () {
    	sprite = GetComponent<tk2dBaseSprite>();
		textMesh = GetComponent<tk2dTextMesh>();
		
		if(sprite!=null){
			color = sprite.color;
			scale = sprite.scale;
		}
		
		if(textMesh!=null){
			textColor = textMesh.color;
			textScale = textMesh.scale;
		}
	}

	void LateUpdate(){
		DoUpdate();
	}
	
	void DoUpdate (){
		if(sprite!=null){
			if(sprite.color!=color || sprite.scale!=scale){
				color = sprite.color;
				scale = sprite.scale;
				sprite.Build();
			}
		}
		
		if(textMesh!=null){
			if(textMesh.color!=textColor || textMesh.scale!=textScale){
				textMesh.color = textColor;
				textMesh.scale = textScale;
				textMesh.Commit();
			}
		}
	}


}
