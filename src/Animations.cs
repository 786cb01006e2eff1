/*
 * Drives the menu's screen transitions by tweening scene objects, found by name, on and off screen
 * with iTween and spawning bubble-pop effects. Each screen has a show routine (telInicial,
 * telaRanking, telatrofeus, telatema) and a matching hide routine that slides, shrinks or
 * "explodes" the same objects. Every show and hide raises the shared Est.animating flag and
 * schedules its reset through setTimeout, so other code can see that a transition is running. The
 * ranking screen also fills its six rows from Est.main's ranking data, and selectRank swaps
 * theme-button sprites before refilling the rows. Sounds come from audioBuble, which creates a
 * temporary AudioSource object per sound unless the main audio source is muted.
 */
using UnityEngine;
using System.Collections;

public class Animations : MonoBehaviour {

    /// <summary>
    /// Row objects "rank1".."rank6" live in slots 1 to 6; slot 0 stays null because every loop
    /// starts at 1.
    /// </summary>
    private GameObject[] rank = new GameObject[7];
    /// <summary>
    /// Position bubbles "bolha1".."bolha6", paired by index with the rank rows.
    /// </summary>
    private GameObject[] bolhas = new GameObject[7];
    /// <summary>
    /// Theme buttons "btSelTema_1".."btSelTema_5" in slots 1 to 5; slot 0 is unused.
    /// </summary>
    private GameObject[] rankTemas = new GameObject[6];
    private GameObject rankLinha;
    private GameObject rankVoltar;
    /// <summary>
    /// Seconds before Est.animating is cleared after a transition; the ranking screen adds 2 more.
    /// </summary>
    private int tempoCancelAnimation = 3;

    /// <summary>
    /// Ten target positions for the trophy bubbles: entry i-1 belongs to the object "b_i", so the
    /// list length sets how many bubbles putBubbles and trofeusExplosion look up.
    /// </summary>
    private Vector2[] bolhasPosition = { new Vector2(-330f, 15f), new Vector2(-354f, -132f),
                                        new Vector2(-187.3f, -101.5f), new Vector2(-236.6f, -241f), 
                                        new Vector2(-80.7f, -241f), new Vector2(82.5f, -241f),
                                        new Vector2(248.6f, -241f), new Vector2(352.2f, -133.5f),
                                        new Vector2(329.2f, 15f), new Vector2(179f, -102.1f),};

    /// <summary>
    /// Unselected sprite name per theme number; selectRank reads entries 1 to 5.
    /// </summary>
    private static string[] ranksName = {"farmx", "farm 1", "rua 1", "casa 1", "escola", "aeroporto"};
    /// <summary>
    /// Selected sprite name per theme number, applied only to the chosen button.
    /// </summary>
    private static string[] ranksNameSelected = { "farmx", "farmx", "ruax", "casax", "escolax", "aeroportox" };

	// Use this for initialization
	void Start () {
        // Caches the rows and bubbles once, so they must exist in the scene when Start runs.
        for (int i = 1; i < rank.Length; i++)
        {
            rank[i] = GameObject.Find("rank" + i);
            bolhas[i] = GameObject.Find("bolha" + i);
        }

        for (int i = 1; i < rankTemas.Length; i++) {
            rankTemas[i] = GameObject.Find("btSelTema_" + i);
        }

        // The home screen is animated in immediately on start.
        telInicial();

	}

    /// <summary>
    /// Shows the ranking screen: loads theme 1, grows the divider line, bounces in the back button
    /// after 3 s, slides the theme buttons in from the right and the rows and bubbles in from the
    /// left.
    /// </summary>
    void telaRanking() {
        //rankLinha
        selectRank(1);
        rankLinha = GameObject.Find("rankLinha");
        rankLinha.transform.localPosition = new Vector3(0f, 38f, 0f);
        rankLinha.transform.localScale = new Vector3(0f, 1f, 1f);
        // The line was just set to zero width, so this grows it back to full width.
        iTween.ScaleTo(rankLinha, iTween.Hash("x", 1, "delay", 0.2, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));
        //botoVoltar
        rankVoltar = GameObject.Find("btrankVoltar");
        rankVoltar.transform.localPosition = new Vector3(-425.2164f, 87.89597f, 0f);
        rankVoltar.transform.localScale = new Vector3(0f, 0f, 1f);
        iTween.ScaleTo(rankVoltar, iTween.Hash("x", 1, "y", 1, "delay", 3, "time", 0.8, "islocal", true, "easetype", iTween.EaseType.easeOutBounce));
        //os botos de temas
        for (int i = 1; i < rankTemas.Length; i++) {
            // Each theme button starts at x=1000 and slides to 160+50*i, so button 1 lands at 210
            // and button 5 at 410, staggered 0.2 s apart.
            rankTemas[i].transform.localPosition = new Vector2(1000f, rankTemas[i].transform.localPosition.y);
            iTween.MoveTo(rankTemas[i], iTween.Hash("x", 160 + (50 * i), "delay", 0.2 * i, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));
        }

        //scroll de rank
        for (int i = 1; i < rank.Length; i++) {
            rank[i].transform.localPosition = new Vector2(-1000f, rank[i].transform.localPosition.y);//valor 26
            // The bubble takes its row's y so it lines up beside that row once both slide in.
            bolhas[i].transform.localPosition = new Vector2(-1000f, rank[i].transform.localPosition.y);
            iTween.MoveTo(rank[i], iTween.Hash("x", 26, "delay", 0.2 * i, "time", 1, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));
            // Bubbles start 1 s after their rows; the last one (i=6) starts at 2.2 s and ends near
            // 3.2 s.
            iTween.MoveTo(bolhas[i], iTween.Hash("x", -414.9016f, "delay", 1 + (0.2 * i), "time", 1, "islocal", true, "easetype", iTween.EaseType.easeOutBounce));
        }

        Est.animating = true;
        // The flag stays up for 5 s here, which covers the back button's 3 s delay plus 0.8 s
        // tween.
        setTimeout(() => { Est.animating = false; }, tempoCancelAnimation + 2f);
    }

    /// <summary>
    /// Hides the ranking screen: shrinks the line, pops the back button, slides buttons and rows
    /// off to the right and pops the bubbles one by one.
    /// </summary>
    void hidetelaRanking() {
        //rankLinha
        rankLinha = GameObject.Find("rankLinha");
        iTween.ScaleTo(rankLinha, iTween.Hash("x", 0, "delay", 0.2, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));
        rankVoltar = GameObject.Find("btrankVoltar");
        explodirBtVoltar(rankVoltar);

        for (int i = 1; i < rankTemas.Length; i++)
        {
            // Runs in reverse, so button 5 leaves first with 0.1 s delay and button 1 last at 0.5
            // s.
            iTween.MoveTo(rankTemas[rankTemas.Length - i], iTween.Hash("x", 1000, "delay", 0.1 * i, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutCubic));
        }

        for (int i = 1; i < rank.Length; i++)
        {
            iTween.MoveTo(rank[i], iTween.Hash("x", 1000, "delay", 0.05 * i, "time", 1, "islocal", true, "easetype", iTween.EaseType.easeInExpo));
        }

        StartCoroutine(bolhasExplosion());

        Est.animating = true;
        setTimeout(() => { Est.animating = false; }, tempoCancelAnimation);
        
    }

    /// <summary>
    /// Pops each bubble in turn: spawns the hit effect at its world position, moves it off screen,
    /// removes the effect after 2 s, then plays the pop sound after a 0.05 s gap.
    /// </summary>
    IEnumerator bolhasExplosion() {
        for (int i = 1; i < bolhas.Length; i++)
        {
            GameObject pop = Instantiate(Resources.Load("Prefab/hit_bolha"), bolhas[i].transform.position, Quaternion.identity) as GameObject;
            bolhas[i].transform.localPosition = new Vector2(-1000f, bolhas[i].transform.localPosition.y);
            Destroy(pop, 2f);
            yield return new WaitForSeconds(0.05f);
            audioBuble("fx/bolha3");

        }
    }

    /// <summary>
    /// Resets every theme button to its unselected sprite, marks the chosen one, then refills the
    /// rows for that theme.
    /// </summary>
    public void selectRank(int temaSelecionado) {
        for (int i = 1; i < rankTemas.Length; i++)
            GameObject.Find("btSelTema_" + i).GetComponent<tk2dSprite>().SetSprite(ranksName[i]);
        GameObject.Find("btSelTema_" + temaSelecionado).GetComponent<tk2dSprite>().SetSprite(ranksNameSelected[temaSelecionado]);

        StartCoroutine(trocarRank(temaSelecionado));
    }

    /// <summary>
    /// Refills the six rows for a theme; each row squashes to zero height, gets new text, and
    /// springs back, so six rows take about 0.9 s.
    /// </summary>
    IEnumerator trocarRank(int tema) {

        // Entry [1] of the player's record is their rank position and entry [0] their score, as
        // used below.
        int playerPosi = int.Parse(Est.main.playerPosition[tema-1][1]);

        for (int i = 1; i < rank.Length; i++)
        {

            iTween.ScaleTo(rank[i], iTween.Hash("y", 0, "delay" , 0, "time", 0.1, "islocal", true, "easetype", iTween.EaseType.linear));

            yield return new WaitForSeconds(0.1f);

            // Only entries 0 to Length-2 are shown: with 4 stored entries, rows 1 to 3 get
            // "name,points" text and rows 4 to 6 are blanked.
            if ( (i -1) < (Est.main.todosRanking[tema-1].Length -1) )
            {
                string[] rankDados = Est.main.todosRanking[tema-1][i-1].Split(',');
                rank[i].transform.Find("nome").GetComponent<tk2dTextMesh>().text = rankDados[0];
                rank[i].transform.Find("pontos").GetComponent<tk2dTextMesh>().text = rankDados[1];
            }else{
                rank[i].transform.Find("nome").GetComponent<tk2dTextMesh>().text = string.Empty;
                rank[i].transform.Find("pontos").GetComponent<tk2dTextMesh>().text = string.Empty;
            }

            bolhas[i].transform.Find("pos").GetComponent<tk2dTextMesh>().text = i.ToString();
            // A position from 1 to 5 highlights that row among the top entries.
            if (playerPosi <= 5) {
                if (playerPosi == i)
                {
                    rank[i].GetComponent<tk2dSprite>().SetSprite("nome-ranking1");
                }else{
                    rank[i].GetComponent<tk2dSprite>().SetSprite("nome-ranking2");
                }
            }else{
                rank[i].GetComponent<tk2dSprite>().SetSprite("nome-ranking2");
                // For a position above 5, the last row is replaced with the player's own name,
                // score and position; for example position 12 shows rows 1 to 5 from the list and
                // "12" in the sixth bubble.
                if (i == 6) {
                    rank[i].GetComponent<tk2dSprite>().SetSprite("nome-ranking1");
                    rank[i].transform.Find("nome").GetComponent<tk2dTextMesh>().text = PlayerPrefs.GetString("nomeFacebook");
                    rank[i].transform.Find("pontos").GetComponent<tk2dTextMesh>().text = Est.main.playerPosition[tema-1][0];
                    bolhas[i].transform.Find("pos").GetComponent<tk2dTextMesh>().text = Est.main.playerPosition[tema-1][1];
                }
            }

            iTween.ScaleTo(rank[i], iTween.Hash("y", 1, "delay", 0, "time", 0.2f, "islocal", true, "easetype", iTween.EaseType.easeOutExpo));

            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Shows the trophy screen: back button and trophy grow from zero, the description box slides
    /// in from x=1000, and the achievement bubbles fan out.
    /// </summary>
    void telatrofeus() {
        //botao voltar, imagem trofeu, e moldura de descricao
       GameObject voltar = GameObject.Find("btVoltarTrofeu");
       voltar.transform.localPosition = new Vector2(-408.9731f, 124.4901f);
       voltar.transform.localScale = new Vector3(0,0,1);

       GameObject trofeu = GameObject.Find("imgTrofeu");
       trofeu.transform.localPosition = new Vector2(0f, -111.8353f);
       trofeu.transform.localScale = new Vector3(0, 0, 1);

        GameObject plcCaixaDescricao = GameObject.Find("plcCaixaDescricao");
        plcCaixaDescricao.transform.localPosition = new Vector2(1000f, 11.40231f);

        // No "islocal" is passed, so iTween takes these coordinates in world space.
        iTween.MoveTo(plcCaixaDescricao, iTween.Hash("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.easeOutExpo));
       iTween.ScaleTo(voltar, iTween.Hash("x", 1,"y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
       iTween.ScaleTo(trofeu, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));

       StartCoroutine(putBubbles());
       Est.animating = true;
       setTimeout(() => { Est.animating = false; }, tempoCancelAnimation);

    }

    /// <summary>
    /// Places achievement bubbles "b_1".."b_10": each starts at the trophy's position with zero
    /// scale and grows while moving to its slot, one every 0.1 s.
    /// </summary>
    IEnumerator putBubbles() {
        for (int i = 1; i < bolhasPosition.Length + 1; i++)
        {

            GameObject bolha = GameObject.Find("b_" + i);
			tk2dSprite conq = bolha.transform.FindChild("bolha").FindChild("conq").GetComponent<tk2dSprite>();
			string completer = string.Empty;
			// A stored value of 1 for achievement i-1 selects the sprite variant ending in "2".
			if (PlayerPrefs.GetInt("conq"+(i-1)) == 1)
				completer = "2";
			conq.SetSprite(Main.conquistasValores[i-1]["sprite"].ToString()+completer);
            bolha.transform.localPosition = new Vector2(0f, -111.8353f);
            bolha.transform.localScale = new Vector3(0, 0, 1);
            iTween.ScaleTo(bolha, iTween.Hash("x", 1, "y", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));
            // On completion iTween calls "animate" on the bubble itself.
            iTween.MoveTo(bolha, iTween.Hash("x", bolhasPosition[i - 1].x, "y", bolhasPosition[i - 1].y, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo, "oncomplete", "animate"));
            yield return new WaitForSeconds(0.1f);
            audioBuble("fx/bolha1");

        }
    }

    /// <summary>
    /// Plays a clip from Resources on its own temporary object, destroyed after the clip's length,
    /// so overlapping pops can play together.
    /// </summary>
    public void audioBuble(string str) {
        if (Est.mainAudioSource.mute)
            return;

        GameObject comp = new GameObject();
        comp.AddComponent<AudioSource>();
        comp.audio.clip = Resources.Load(str) as AudioClip;
        comp.audio.Play();
        Destroy(comp, comp.audio.clip.length);
    }

    /// <summary>
    /// Hides the trophy screen: slides the description box left, pops the back button, shrinks the
    /// trophy and pops every achievement bubble.
    /// </summary>
    void hidetelatrofeus() {

        GameObject plcCaixaDescricao = GameObject.Find("plcCaixaDescricao");
        iTween.MoveTo(plcCaixaDescricao, iTween.Hash("x", -1000, "y", 1, "time", 1, "easetype", iTween.EaseType.easeOutExpo));

        GameObject voltar = GameObject.Find("btVoltarTrofeu");
        explodirBtVoltar(voltar);

        GameObject trofeu = GameObject.Find("imgTrofeu");
        iTween.ScaleTo(trofeu, iTween.Hash("x", 0, "y", 0, "time", 0.5f, "easetype", iTween.EaseType.easeInExpo));

        StartCoroutine(trofeusExplosion());

        Est.animating = true;
        setTimeout(() => { Est.animating = false; }, tempoCancelAnimation);
    }

    /// <summary>
    /// Stops each bubble's own animation before popping it, then moves it off screen; ten bubbles
    /// at 0.08 s spacing take about 0.8 s.
    /// </summary>
    IEnumerator trofeusExplosion() {
        for (int i = 1; i < bolhasPosition.Length + 1; i++)
        {
            GameObject bolha = GameObject.Find("b_" + i);
            bolha.SendMessage("stopAnimation", string.Empty);
            GameObject pop = Instantiate(Resources.Load("Prefab/hit_bolha"), bolha.transform.position, Quaternion.identity) as GameObject;
            bolha.transform.localPosition = new Vector2(-1000f, bolha.transform.localPosition.y);
            Destroy(pop, 2f);
            yield return new WaitForSeconds(0.08f);
            audioBuble("fx/bolha3");
        }
    }

    /// <summary>
    /// Coroutine, so it must be started with StartCoroutine; it grows the back button, lines and
    /// flag, then slides the five theme buttons in from the right.
    /// </summary>
    IEnumerator telatema() {
        //botao voltar
        GameObject voltar = GameObject.Find("btVoltarTelaTema");
        voltar.transform.localPosition = new Vector2(-342.0485f, 43.57336f);
        iTween.ScaleTo(voltar, iTween.Hash("x", 1, "y", 1, "time", 1, "easetype", iTween.EaseType.linear));
        //linhas
        GameObject linha1 = GameObject.Find("linha1");
        linha1.transform.localPosition = new Vector2(0f, -8.381714f);
        linha1.transform.localScale = new Vector3(0, 1, 1);
        iTween.ScaleTo(linha1, iTween.Hash("x", 1, "time", 0.4f, "easetype", iTween.EaseType.linear, "delay", 0.5));
        GameObject linha2 = GameObject.Find("linha2");
        linha2.transform.localPosition = new Vector2(0f, -262.3853f);
        linha2.transform.localScale = new Vector3(0, 1, 1);
        iTween.ScaleTo(linha2, iTween.Hash("x", 1, "time", 0.4f, "easetype", iTween.EaseType.linear, "delay", 0.5));
        //bandeira
        GameObject flagL1 = GameObject.Find("flagL1");
        flagL1.transform.localPosition = new Vector2(-205.6232f, 43.57336f);
        flagL1.transform.localScale = new Vector3(1, 0, 1);
        iTween.ScaleTo(flagL1, iTween.Hash("y", 1, "time", 0.4f, "easetype", iTween.EaseType.linear));

        Est.animating = true;
        setTimeout(() => { Est.animating = false; }, tempoCancelAnimation);
        //botos
        for (int i = 1; i < 6; i++)
        {
            GameObject tema = GameObject.Find("bt_tema" + i);
            tema.transform.localPosition = new Vector2(1000, -132.4975f);
            // Buttons land at x = -340, -180, -20, 140 and 300, one every 0.2 s.
            iTween.MoveTo(tema, iTween.Hash("x", -340 + (160 * (i - 1)), "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "islocal", true));
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Reverses the theme screen: lines and flag shrink to zero and the five buttons slide to
    /// x=-1000, one every 0.2 s.
    /// </summary>
    IEnumerator hidetelatema() {

        Est.animating = true;
        setTimeout(() => { Est.animating = false; }, tempoCancelAnimation);

        GameObject voltar = GameObject.Find("btVoltarTelaTema");
        explodirBtVoltar(voltar);
        GameObject linha1 = GameObject.Find("linha1");

        iTween.ScaleTo(linha1, iTween.Hash("x", 0, "y", 0, "time", 0.1f, "easetype", iTween.EaseType.linear, "delay", 0.5));
        GameObject linha2 = GameObject.Find("linha2");

        iTween.ScaleTo(linha2, iTween.Hash("x", 0, "y", 0, "time", 0.1f, "easetype", iTween.EaseType.linear, "delay", 0.5));

        GameObject flagL1 = GameObject.Find("flagL1");

        iTween.ScaleTo(flagL1, iTween.Hash("y", 0, "time", 0.1f, "easetype", iTween.EaseType.linear));

        for (int i = 1; i < 6; i++)
        {
            GameObject tema = GameObject.Find("bt_tema" + i);
            iTween.MoveTo(tema, iTween.Hash("x", -1000, "time", 0.5f, "easetype", iTween.EaseType.easeOutExpo, "islocal", true));
            yield return new WaitForSeconds(0.2f);
        }
    }

    /// <summary>
    /// Generic pop used for any object: spawns the hit effect, parks the object at local x=-2000
    /// keeping its y, removes the effect after 2 s and plays the pop sound.
    /// </summary>
    void explodirBtVoltar(GameObject obj) {
        GameObject pop = Instantiate(Resources.Load("Prefab/hit_bolha"), obj.transform.position, Quaternion.identity) as GameObject;
        obj.transform.localPosition = new Vector2(-2000f, obj.transform.localPosition.y);
        Destroy(pop, 2f);
        audioBuble("fx/bolha3");
    }

    /// <summary>
    /// Shows the home screen: the play button resets to full scale and plays its animation, the
    /// arrow bar widens, the two flag buttons slide in from opposite sides, then ranking and trophy
    /// buttons grow at 0.8 s and 1 s.
    /// </summary>
    void telInicial() {
        GameObject btPlay = GameObject.Find("btPlay");
        btPlay.transform.localScale = new Vector3(1f, 1f, 1f);
        btPlay.animation.Play();
        GameObject barra = GameObject.Find("barraSetas");
        GameObject btSpain = GameObject.Find("btSpain");
        GameObject btUSA = GameObject.Find("btUSA");
        GameObject btRanking = GameObject.Find("btRanking");
        GameObject btTrofeu = GameObject.Find("btTrofeu");

        barra.transform.localPosition = new Vector2(0f, -32.45947f);
        barra.transform.localScale = new Vector3(0, 1, 1);
        iTween.ScaleTo(barra, iTween.Hash("x", 1, "delay", 0, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));

        btSpain.transform.localPosition = new Vector2(-1000f, -32.45947f);
        iTween.MoveTo(btSpain, iTween.Hash("x", -200, "delay", 0.3, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));

        btUSA.transform.localPosition = new Vector2(1000f, -32.45947f);
        iTween.MoveTo(btUSA, iTween.Hash("x", 200, "delay", 0.4, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));

        btRanking.transform.localPosition = new Vector2(97.36694f, -178.5281f);
        btRanking.transform.localScale = new Vector3(0f, 0f, 1f);
        iTween.ScaleTo(btRanking, iTween.Hash ("x", 1, "y", 1, "delay", 0.8, "time", 0.2f, "easetype", iTween.EaseType.easeOutExpo));

        btTrofeu.transform.localPosition = new Vector2(-64.92725f, -162.3f);
        btTrofeu.transform.localScale = new Vector3(0f, 0f, 1f);
        iTween.ScaleTo(btTrofeu, iTween.Hash("x", 1, "y", 1, "delay", 1, "time", 0.2f, "easetype", iTween.EaseType.easeOutExpo));

        Est.animating = true;
        setTimeout(() => { Est.animating = false; }, tempoCancelAnimation);

    }

    /// <summary>
    /// Coroutine that hides the home screen: pops the play button, shrinks the bar, slides the
    /// flags off, then pops the ranking and trophy buttons 0.2 s apart.
    /// </summary>
    IEnumerator hidetelInicial() {

        Est.animating = true;
        setTimeout(() => { Est.animating = false; }, tempoCancelAnimation);
        GameObject btPlay = GameObject.Find("btPlay");
        iTween.ScaleTo(btPlay, iTween.Hash("x", 0, "y", 0, "delay", 0, "time", 0.05f, "easetype", iTween.EaseType.easeOutExpo));
        explodirBtVoltar(btPlay);
        GameObject barra = GameObject.Find("barraSetas");
        GameObject btSpain = GameObject.Find("btSpain");
        GameObject btUSA = GameObject.Find("btUSA");
        GameObject btRanking = GameObject.Find("btRanking");
        GameObject btTrofeu = GameObject.Find("btTrofeu");

        iTween.ScaleTo(barra, iTween.Hash("x", 0, "delay", 0, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));

        iTween.MoveTo(btSpain, iTween.Hash("x", -1000, "delay", 0.3, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo ));

        iTween.MoveTo(btUSA, iTween.Hash("x", 1000, "delay", 0.4, "time", 0.4f, "easetype", iTween.EaseType.easeOutExpo));

        yield return new WaitForSeconds(0.2f);
        explodirBtVoltar(btRanking);

        yield return new WaitForSeconds(0.2f);
        explodirBtVoltar(btTrofeu);
    }



	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Runs the action after tempo seconds on a coroutine of this component; if the component is
    /// disabled or destroyed first, the action does not run. Each call has its own timer, so the
    /// earliest one to expire clears Est.animating even if a later transition is still running.
    /// </summary>
    public void setTimeout(System.Action a, float tempo)
    {
        StartCoroutine(SETTIMEOUT(a, tempo));
    }

    /// <summary>
    /// Waits the delay, then invokes the action once.
    /// </summary>
    public IEnumerator SETTIMEOUT(System.Action a, float tempo)
    {
        yield return new WaitForSeconds(tempo);
        a();
    }
}
