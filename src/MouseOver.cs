/*
 * Sets isOver while the pointer is over this object's collider, and clears it on exit.
 */
using UnityEngine;

public class MouseOver : MonoBehaviour {

	public bool isOver;

	void Start () {
	
	}
	void OnMouseOver(){
		isOver = true;
	}
	void OnMouseExit(){

		isOver = false;
	}

}
