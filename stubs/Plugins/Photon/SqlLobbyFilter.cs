// Stand-in for the Photon server's SQL-lobby matchmaking filter: parses the WHERE-style filter
// (name = value, AND, OR, parentheses: what RoomConnector writes) and tests it against a room's lobby-listed properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Hashtable = ExitGames.Client.Photon.Hashtable;

internal class SqlLobbyFilter
{
	private enum Kind { Word, Number, Text, Symbol, End }

	private struct Token
	{
		public Kind kind;
		public string text;
		public object value;
	}

	private readonly List<Token> tokens = new List<Token>();
	private int pos;

	/// <summary>Throws FormatException when the filter is not valid.</summary>
	public static Func<Hashtable, bool> Parse(string filter)
	{
		SqlLobbyFilter parser = new SqlLobbyFilter();
		parser.Tokenize(filter);
		Func<Hashtable, bool> result = parser.ParseOr();
		if (parser.Peek.kind != Kind.End)
		{
			throw new FormatException("Unexpected '" + parser.Peek.text + "' in filter: " + filter);
		}
		return result;
	}

	private Token Peek
	{
		get { return this.tokens[this.pos]; }
	}

	private bool Accept(string text)
	{
		Token t = this.Peek;
		if ((t.kind == Kind.Word || t.kind == Kind.Symbol) && string.Equals(t.text, text, StringComparison.OrdinalIgnoreCase))
		{
			this.pos++;
			return true;
		}
		return false;
	}

	private Func<Hashtable, bool> ParseOr()
	{
		Func<Hashtable, bool> left = this.ParseAnd();
		while (this.Accept("OR"))
		{
			Func<Hashtable, bool> a = left;
			Func<Hashtable, bool> b = this.ParseAnd();
			left = h => a(h) || b(h);
		}
		return left;
	}

	private Func<Hashtable, bool> ParseAnd()
	{
		Func<Hashtable, bool> left = this.ParseTerm();
		while (this.Accept("AND"))
		{
			Func<Hashtable, bool> a = left;
			Func<Hashtable, bool> b = this.ParseTerm();
			left = h => a(h) && b(h);
		}
		return left;
	}

	private Func<Hashtable, bool> ParseTerm()
	{
		if (this.Accept("("))
		{
			Func<Hashtable, bool> inner = this.ParseOr();
			if (!this.Accept(")"))
			{
				throw new FormatException("Missing ')' in filter.");
			}
			return inner;
		}
		return this.ParseComparison();
	}

	private Func<Hashtable, bool> ParseComparison()
	{
		Token key = this.Peek;
		if (key.kind != Kind.Word)
		{
			throw new FormatException("Expected a property name, found '" + key.text + "'.");
		}
		this.pos++;
		// Only '=' is accepted here. Photon's SQL lobby also filters with comparisons such as '>',
		// '<' or '<>'. A filter that uses one of them throws FormatException in this stub.
		if (!this.Accept("="))
		{
			throw new FormatException("Expected '=' after '" + key.text + "'.");
		}
		Token literal = this.Peek;
		if (literal.kind != Kind.Number && literal.kind != Kind.Text)
		{
			throw new FormatException("Expected a value after '" + key.text + " ='.");
		}
		this.pos++;
		string name = key.text;
		object value = literal.value;
		return h => Matches(Lookup(h, name), value);
	}

	private static object Lookup(Hashtable properties, string name)
	{
		foreach (KeyValuePair<object, object> pair in properties)
		{
			string key = pair.Key as string;
			if (key != null && string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
			{
				return pair.Value;
			}
		}
		return null;
	}

	/// <summary>A missing property matches nothing; a number never equals a text.</summary>
	private static bool Matches(object property, object literal)
	{
		bool isNumber = property is IConvertible && !(property is string) && !(property is bool) && !(property is char);
		if (literal is double && isNumber)
		{
			return Convert.ToDouble(property, CultureInfo.InvariantCulture) == (double)literal;
		}
		return literal is string && property is string && string.Equals((string)property, (string)literal, StringComparison.Ordinal);
	}

	private void Tokenize(string s)
	{
		s = s ?? string.Empty;
		int i = 0;
		while (i < s.Length)
		{
			char c = s[i];
			if (char.IsWhiteSpace(c))
			{
				i++;
			}
			else if (c == '(' || c == ')')
			{
				this.Add(Kind.Symbol, c.ToString(), null);
				i++;
			}
			else if (c == '=')
			{
				this.Add(Kind.Symbol, "=", null);
				i++;
			}
			else if (c == '\'' || c == '"')
			{
				// A doubled quote inside the literal stands for one quote.
				StringBuilder text = new StringBuilder();
				i++;
				while (true)
				{
					if (i >= s.Length)
					{
						throw new FormatException("Unclosed text in filter: " + s);
					}
					if (s[i] == c)
					{
						if (i + 1 < s.Length && s[i + 1] == c)
						{
							text.Append(c);
							i += 2;
							continue;
						}
						i++;
						break;
					}
					text.Append(s[i++]);
				}
				this.Add(Kind.Text, text.ToString(), text.ToString());
			}
			else if (char.IsDigit(c) || ((c == '-' || c == '.') && i + 1 < s.Length && char.IsDigit(s[i + 1])))
			{
				int start = i++;
				while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.'))
				{
					i++;
				}
				string number = s.Substring(start, i - start);
				double value;
				if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
				{
					throw new FormatException("Bad number '" + number + "' in filter.");
				}
				this.Add(Kind.Number, number, value);
			}
			else if (char.IsLetter(c) || c == '_')
			{
				int start = i;
				while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_'))
				{
					i++;
				}
				this.Add(Kind.Word, s.Substring(start, i - start), null);
			}
			else
			{
				throw new FormatException("Unexpected '" + c + "' in filter: " + s);
			}
		}
		this.Add(Kind.End, "end of filter", null);
	}

	private void Add(Kind kind, string text, object value)
	{
		Token t = new Token();
		t.kind = kind;
		t.text = text;
		t.value = value;
		this.tokens.Add(t);
	}
}
