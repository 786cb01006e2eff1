/*
 * xUnit tests that drive the game through scripted commands given to Jogo.Faz (clicks, waits, key
 * presses) and then check PlayerPrefs, sprite names, the log and the ranking rows. The string
 * given to the Jogo constructor supplies the login whose id, name and email the tests later find
 * stored or shown. Recorde puts other players' scores on the server directly. Linha reads the
 * ranking rows that the game fills in.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class OnlineTestes {

	/// <summary>
	/// Reads the text of child campo under object "rank"+n; for example, Linha(2, "pontos") reads
	/// rank2/pontos.
	/// </summary>
	static string Linha(int n, string campo) { return Jogo.Obj("rank" + n).transform.Find(campo).GetComponent<tk2dTextMesh>().text; }

	static void Recorde(Jogo jogo, string idFacebook, string nome, int pontos) {
		// Pontos needs the numeric id that Conectar returns, so it is sent from inside Conectar's
		// callback; int.Parse throws if the reply is not an integer.
		Est.server.Send(new Pedidos.Conectar<string, string, string>(idFacebook, "privado", nome), (string id) => {
			Est.server.Send(new Pedidos.Pontos<int, int, string>(int.Parse(id), pontos, "tema1"), (string r) => { });
		});
		// Gives both nested replies time to arrive before the caller goes on.
		jogo.Faz("wait 0.1");
	}

	[Fact]
	public void FacebookEntraGuardaOIdDoServidorESai() {
		using (var jogo = new Jogo("fb1;Ana;ana@example.org")) {
			jogo.Faz("click btFace", "wait 0.1");
			Assert.Equal(1, PlayerPrefs.GetInt("id"));
			Assert.Equal("fb1", PlayerPrefs.GetString("idFacebook"));
			Assert.Equal("ana@example.org", PlayerPrefs.GetString("emailFacebook"));
			Assert.Equal("BTN-facebook_out", Jogo.Sprite("btFace"));
			// Reloading the player after login must log the stored id 1 to Flurry and keep the
			// logout sprite on the button.
			Jogador.Carregar();
			jogo.Faz("wait 1");
			Assert.Contains("Flurry setUserID 1", jogo.log.ToString());
			Assert.Equal("BTN-facebook_out", Jogo.Sprite("btFace"));
			// A second click logs out, resetting id to 0 and idFacebook to empty.
			jogo.Faz("click btFace");
			Assert.Equal(0, PlayerPrefs.GetInt("id"));
			Assert.Equal("", PlayerPrefs.GetString("idFacebook"));
			Assert.Equal("BTN-facebook", Jogo.Sprite("btFace"));
		}
	}

	[Fact]
	public void SemUsuarioOLoginFalhaENadaMuda() {
		using (var jogo = new Jogo()) {
			// With no user, the ranking click after the failed login leaves currentTela empty, so
			// no screen opens.
			jogo.Faz("click btFace", "wait 1", "click btRanking", "wait 2");
			Assert.Contains("FB.Login failed", jogo.log.ToString());
			Assert.Equal("", PlayerPrefs.GetString("idFacebook"));
			Assert.Equal("BTN-facebook", Jogo.Sprite("btFace"));
			Assert.Equal("", Est.currentTela);
		}
	}

	[Fact]
	public void RankingMostraOsCincoPrimeirosEOJogadorDepoisDeEnviarOsPontos() {
		using (var jogo = new Jogo("fb1;Ana")) {
			jogo.Faz("click btRanking", "wait 1");
			Assert.Equal(1, PlayerPrefs.GetInt("id"));
			// Bia's 1000 in tema1 is meant to beat whatever Ana scores by spelling one word.
			Recorde(jogo, "fb2", "Bia", 1000);
			jogo.Joga();
			jogo.Soletra(Est.main.palavrasNaTela[0]);
			jogo.FimDeJogo();
			jogo.Faz("click btRankingScore", "wait 2");
			Assert.Equal("telaRanking", Est.currentTela);
			Assert.Equal("Bia", Linha(1, "nome"));
			Assert.Equal("1000", Linha(1, "pontos"));
			Assert.Equal("Ana", Linha(2, "nome"));
			Assert.Equal(Est.pontos.ToString(), Linha(2, "pontos"));
			// The sprite nome-ranking1 marks the local player's row, here row 2; row 3 stays empty
			// because only two players scored.
			Assert.Equal("nome-ranking1", Jogo.Sprite("rank2"));
			Assert.Equal("", Linha(3, "nome"));
			// Theme 2 has no scores in this test, so row 1 goes empty.
			jogo.Faz("click btSelTema_2", "wait 1");
			Assert.Equal("ruax", Jogo.Sprite("btSelTema_2"));
			Assert.Equal("", Linha(1, "nome"));
			jogo.Faz("wait 4", "click btrankVoltar", "wait 2");
			Assert.Equal("telInicial", Est.currentTela);
		}
	}

	[Fact]
	public void JogadorForaDosCincoPrimeirosApareceNaSextaLinha() {
		using (var jogo = new Jogo("fb1;Ana")) {
			jogo.Faz("click btFace", "wait 0.1");
			Est.server.Send(new Pedidos.Pontos<int, int, string>(1, 5, "tema1"), (string r) => { });
			Est.server.Send(new Pedidos.Pontos<int, int, string>(1, 5, "tema2"), (string r) => { });
			jogo.Faz("wait 0.1");
			// P2 to P7 score 200 to 700 in tema1, so the top five are P7 down to P3, and Ana, with
			// 5, is seventh of seven.
			for (int i = 2; i < 8; i++) Recorde(jogo, "fb" + i, "P" + i, 100 * i);
			jogo.Faz("wait 1", "click btRanking", "wait 2");
			Assert.Equal("P7", Linha(1, "nome"));
			Assert.Equal("P3", Linha(5, "nome"));
			Assert.Equal("Ana", Linha(6, "nome"));
			Assert.Equal("5", Linha(6, "pontos"));
			// Row 6 shows Ana with her real position 7 in bubble bolha6, instead of 6.
			Assert.Equal("7", Jogo.Obj("bolha6").transform.Find("pos").GetComponent<tk2dTextMesh>().text);
			Assert.Equal("nome-ranking1", Jogo.Sprite("rank6"));
			// Rows of other players use nome-ranking2.
			Assert.Equal("nome-ranking2", Jogo.Sprite("rank1"));
			// In a theme where she is among the first five, the sixth bubble is sixth place again.
			jogo.Faz("click btSelTema_2", "wait 2");
			Assert.Equal("Ana", Linha(1, "nome"));
			Assert.Equal("nome-ranking1", Jogo.Sprite("rank1"));
			Assert.Equal("6", Jogo.Obj("bolha6").transform.Find("pos").GetComponent<tk2dTextMesh>().text);
		}
	}

	[Fact]
	public void RankingPedidoLogoNoFimDoJogoRecebeASuaResposta() {
		using (var jogo = new Jogo("fb1;Ana")) {
			jogo.Faz("click btFace", "wait 0.1");
			jogo.Joga();
			while (Est.jogoEmAndamento) jogo.Faz("key A");
			// The score is still on its way to the server when the ranking is asked for.
			jogo.Faz("click btRankingScore", "wait 2");
			// The ranking must still list Ana, with 0 points, even though it was requested while
			// her score was being sent.
			Assert.Equal("Ana", Linha(1, "nome"));
			Assert.Equal("0", Linha(1, "pontos"));
		}
	}

	[Fact]
	public void CompartilharEntraPrimeiroEPublicaOsPontos() {
		using (var jogo = new Jogo("fb1;Ana")) {
			jogo.Joga();
			jogo.Soletra(Est.main.palavrasNaTela[0]);
			jogo.FimDeJogo();
			// Sharing before any login logs in first, then posts the score through FB.Feed.
			jogo.Faz("click btnShare", "wait 0.1");
			Assert.Contains("FB.Login Ana", jogo.log.ToString());
			Assert.Contains("FB.Feed My score | A word game | I made " + Est.pontos + " points!", jogo.log.ToString());
		}
	}
}
