namespace AssemblyCSharp
{
	/// <summary>
	/// The requests that Main sends to the game's server. Server.serverI posts every public property
	/// as a form field, and "pedido" tells the server which request it is.
	/// </summary>
	public class Pedidos
	{
		/// <summary>
		/// Login: the Facebook id, e-mail and name. The server answers the player's id.
		/// </summary>
		public class Conectar<T1, T2, T3>
		{
			public string pedido { get { return "conectar"; } }
			public T1 idFacebook { get; private set; }
			public T2 email { get; private set; }
			public T3 nome { get; private set; }

			public Conectar (T1 idFacebook, T2 email, T3 nome)
			{
				this.idFacebook = idFacebook;
				this.email = email;
				this.nome = nome;
			}
		}

		/// <summary>
		/// A game's score: the player's id, the points and the theme.
		/// </summary>
		public class Pontos<T1, T2, T3>
		{
			public string pedido { get { return "pontos"; } }
			public T1 id { get; private set; }
			public T2 pontos { get; private set; }
			public T3 tema { get; private set; }

			public Pontos (T1 id, T2 pontos, T3 tema)
			{
				this.id = id;
				this.pontos = pontos;
				this.tema = tema;
			}
		}

		/// <summary>
		/// The ranking of every theme, seen by the player with that id.
		/// </summary>
		public class Ranking<T1, T2, T3>
		{
			public string pedido { get { return "ranking"; } }
			public T1 id { get; private set; }
			public T2 tipo { get; private set; }
			public T3 jogo { get; private set; }

			public Ranking (T1 id, T2 tipo, T3 jogo)
			{
				this.id = id;
				this.tipo = tipo;
				this.jogo = jogo;
			}
		}

		/// <summary>
		/// The link, texts and picture of a share.
		/// </summary>
		public class Compartilhar<T1>
		{
			public string pedido { get { return "compartilhar"; } }
			public T1 jogo { get; private set; }

			public Compartilhar (T1 jogo)
			{
				this.jogo = jogo;
			}
		}
	}
}
