using UnityEngine;

public class ButtonSlider : MonoBehaviour
{		
		public bool selecionada;
		
		// Use this for initialization
		void Start ()
		{				
						
		
		}
		
		void OnMouseDown ()
		{		
				
		}
		
		// Update is called once per frame
		void Update ()
		{
				if (Est.paused) {
						return;
				}
		
				// Every frame while unpaused, this keeps x within -5..5 and pins y and z to 0.
				transform.position = new Vector3 (Mathf.Clamp (transform.position.x, -5, 5), 0, 0);
		}
}
