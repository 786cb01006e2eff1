/*
 * Lets the player drag this object sideways, and picks a language theme when it hits one of two
 * named buttons. During a drag the x position follows the pointer in world space, clamped to
 * -200..200, while y and z stay fixed. Hitting btUSA or btSpain asks Est.main to show English or
 * Spanish theme selection and records the matching event.
 */
using UnityEngine;

public class btPlaySlider : MonoBehaviour {

	bool dragging;
	Vector3 endPosition = new Vector3(-0,-39,0);
	public MouseOver englishbt;
	public  MouseOver spanishbt;
	Camera cam;
	Vector3 ultimaPosicaoToque = Vector3.zero;


	void Start () {
	cam = GameObject.Find("Main Camera").camera;
		endPosition = new Vector3(0,transform.position.y,transform.position.z);
	}
	
	void OnMouseDown() {
		ultimaPosicaoToque = Input.mousePosition;
	}
	
	
	
	void OnMouseDrag() {
		Vector2 pos= cam.ScreenToWorldPoint(new Vector3( Input.mousePosition.x,Input.mousePosition.y,0));
		dragging = true;
		// A pointer at world x 350 puts the object at x 200.
		this.transform.position = new Vector3(Mathf.Clamp(pos.x,-200f,200f),this.transform.position.y,this.transform.position.z);
	}
	
	void OnMouseExit(){
		dragging = false;
	}
	void Update(){
		if (!dragging) {//Bt são arrastaveis
			return;
		}
	}


	void OnCollisionEnter(Collision collision) {
				if (collision.gameObject.name == "btUSA") {
						Debug.Log ("USaTema");
						Est.main.MostraSelecaoTema ("English");
						Est.main.RegistrarEvento (Eventos.English);
				} else if (collision.gameObject.name == "btSpain") {
						Debug.Log ("EspTema");
						Est.main.MostraSelecaoTema ("Spanish");
						Est.main.RegistrarEvento (Eventos.Spanish);
				}
		}



}
