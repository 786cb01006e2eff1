using UnityEngine;

public class Bomba : MonoBehaviour {

    bool explode;
    public bool souBomba;

	// Use this for initialization
	void Start () {
        souBomba = false;
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    public void ativaBomba() {
        if (souBomba == false)
            return;

        explode = true;

        Est.main.setTimeout(() => {
            explode = false;
            gameObject.transform.parent.GetComponent<Bubble>().MeRemove(false, true);
        },0.5f);
        
    }
}
