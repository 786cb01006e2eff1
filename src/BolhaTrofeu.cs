using UnityEngine;

/// <summary>
/// A trophy bubble b_1..b_10: it idles once iTween has brought it to its place, and stops when the
/// trophy screen hides.
/// </summary>
public class BolhaTrofeu : MonoBehaviour {

	void animate () {
		animation.Play ();
	}

	void stopAnimation () {
		animation.Stop ();
	}
}
