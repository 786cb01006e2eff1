// Stand-in for the game's server, not its code: on 127.0.0.1, data in memory, it answers the four
// requests that Main sends through Server (the pedido of AssemblyCSharp.Pedidos's classes).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public static class ServidorJogo {
	static HttpListener ouvinte;
	static string endereco;
	static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
	static readonly Dictionary<int, string> nomes = new Dictionary<int, string>();
	static readonly Dictionary<string, Dictionary<int, int>> recordes = new Dictionary<string, Dictionary<int, int>>();

	/// Starts anew, with no data, on a free port; gives the url to post to.
	public static string Iniciar() {
		if (ouvinte != null) ouvinte.Close();
		lock (ids) { ids.Clear(); nomes.Clear(); recordes.Clear(); }
		var porta = new TcpListener(IPAddress.Loopback, 0);
		porta.Start();
		endereco = "http://127.0.0.1:" + ((IPEndPoint)porta.LocalEndpoint).Port + "/";
		porta.Stop();
		ouvinte = new HttpListener();
		ouvinte.Prefixes.Add(endereco);
		ouvinte.Start();
		var atual = ouvinte;
		Task.Run(() => Atender(atual));
		return endereco + "server.php";
	}

	static async Task Atender(HttpListener l) {
		while (l.IsListening) {
			HttpListenerContext c;
			try { c = await l.GetContextAsync(); } catch (Exception) { return; }
			string corpo = new StreamReader(c.Request.InputStream).ReadToEnd(), resposta;
			lock (ids) resposta = Responder(HttpUtility.ParseQueryString(corpo));
			var bytes = Encoding.UTF8.GetBytes(resposta ?? "");
			c.Response.StatusCode = resposta == null ? 400 : 200;
			c.Response.OutputStream.Write(bytes, 0, bytes.Length);
			c.Response.Close();
		}
	}

	static string Responder(NameValueCollection f) {
		int id;
		switch (f["pedido"]) {
			case "conectar":
				if (!ids.TryGetValue(f["idFacebook"], out id)) ids[f["idFacebook"]] = id = ids.Count + 1;
				nomes[id] = f["nome"];
				return id.ToString();
			case "pontos":
				var tema = Recordes(f["tema"]);
				int pontos = int.Parse(f["pontos"]), antes;
				id = int.Parse(f["id"]);
				if (!tema.TryGetValue(id, out antes) || antes < pontos) tema[id] = pontos;
				return "ok";
			case "ranking":
				id = int.Parse(f["id"]);
				var temas = Enumerable.Range(1, 5).Select(t => Recordes("tema" + t).OrderByDescending(p => p.Value).ThenBy(p => p.Key).ToList()).ToList();
				return string.Join("#", temas.Select(t => string.Concat(t.Take(5).Select(p => Nome(p.Key) + "," + p.Value + "$"))))
					+ string.Concat(temas.Select(t => {
						int i = t.FindIndex(p => p.Key == id);
						return i < 0 ? "%0,0" : "%" + t[i].Value + "," + (i + 1);
					}));
			case "compartilhar":
				return "{\"link\":\"" + endereco + "\",\"linkName\":\"My score\",\"linkCaption\":\"A word game\","
					+ "\"linkDescription\":\"I made [@@@] points!\",\"picture\":\"" + endereco + "icon.png\"}";
		}
		return null;
	}

	static Dictionary<int, int> Recordes(string tema) {
		if (!recordes.ContainsKey(tema)) recordes[tema] = new Dictionary<int, int>();
		return recordes[tema];
	}

	static string Nome(int id) { return nomes.ContainsKey(id) ? nomes[id] : "?"; }
}
