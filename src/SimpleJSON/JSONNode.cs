/*
 * Parses JSON text into a tree of nodes and reads values back from it. JSONNode gives every node
 * empty defaults and holds the parser. Parse starts ParseElement at index 0, and that one index is
 * passed by ref through SkipSpace, Expect and ParseString, each moving it past what it consumed.
 * An object becomes a JSONClass filled through its string indexer, an array a JSONArray filled
 * through Add, and each scalar a JSONData holding its raw text, which the As* accessors convert on
 * every read. Reading past an array's end gives a JSONLazyCreator, which reads as empty and equals
 * null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3,
		IntValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		FloatValue = 7,
	}

	/// <summary>
	/// Base of every node. Values are held as text; the As* accessors convert on each read.
	/// </summary>
	public class JSONNode
	{
		/// <summary>
		/// A plain node has no children: both indexers read null and drop writes, Value is empty
		/// and Count is 0.
		/// </summary>
		public virtual JSONNode this[string aKey] { get { return null; } set { } }

		public virtual JSONNode this[int aIndex] { get { return null; } set { } }

		public virtual string Value { get { return string.Empty; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}

		public virtual JSONNode Remove(string aKey)
		{
			return null;
		}

		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}

		/// <summary>
		/// With no children to search, the node passed in is handed straight back.
		/// </summary>
		public virtual JSONNode Remove(JSONNode aNode)
		{
			return aNode;
		}

		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}

		public virtual void Serialize(BinaryWriter aWriter)
		{
		}

		/// <summary>
		/// Text that is not a whole integer reads as 0; for example "3.5" fails the Integer style
		/// and gives 0, not 3.
		/// </summary>
		public virtual int AsInt
		{
			get
			{
				int v = 0;
				int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v);
				return v;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// Reads and writes use the invariant culture, so "1.5" means one and a half whatever the
		/// device's locale.
		/// </summary>
		public virtual float AsFloat
		{
			get
			{
				float v = 0;
				float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
				return v;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		public virtual double AsDouble
		{
			get
			{
				double v = 0;
				double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
				return v;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}

		/// <summary>
		/// bool.TryParse takes "true" or "false" in any letter case; any other text is true when it
		/// is not empty, so "0" reads true and "" reads false.
		/// </summary>
		public virtual bool AsBool
		{
			get
			{
				bool v = false;
				if (bool.TryParse(Value, out v))
					return v;
				return !string.IsNullOrEmpty(Value);
			}
			set { Value = value ? "true" : "false"; }
		}

		public virtual JSONArray AsArray
		{
			get { return this as JSONArray; }
		}

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		/// <summary>
		/// A null node converts to a null string, not an empty one.
		/// </summary>
		public static implicit operator string(JSONNode d)
		{
			return (d == null) ? null : d.Value;
		}

		/// <summary>
		/// A missing key or index (a JSONLazyCreator) compares equal to null.
		/// </summary>
		public static bool operator ==(JSONNode a, object b)
		{
			// Apart from that case the comparison is by reference, so two nodes holding the same
			// text are unequal.
			if (b == null && a is JSONLazyCreator)
				return true;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return ReferenceEquals(this, obj);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Only the backslash, the quote and the five control characters listed gain an escape;
		/// every other character is copied unchanged.
		/// </summary>
		internal static string Escape(string aText)
		{
			StringBuilder result = new StringBuilder();
			foreach (char c in aText)
			{
				switch (c)
				{
				case '\\': result.Append("\\\\"); break;
				case '\"': result.Append("\\\""); break;
				case '\n': result.Append("\\n"); break;
				case '\r': result.Append("\\r"); break;
				case '\t': result.Append("\\t"); break;
				case '\b': result.Append("\\b"); break;
				case '\f': result.Append("\\f"); break;
				default: result.Append(c); break;
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Parses JSON text. Numbers, true, false and null are kept as their text; empty text gives
		/// null, and malformed text throws.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			int i = 0;
			return ParseElement(aJSON, ref i);
		}

		static JSONNode ParseElement(string aJSON, ref int i)
		{
			SkipSpace(aJSON, ref i);
			// Empty or all-whitespace text gives null.
			if (i >= aJSON.Length)
				return null;
			char c = aJSON[i];
			if (c == '{' || c == '[')
			{
				bool isClass = c == '{';
				JSONNode node = isClass ? (JSONNode)new JSONClass() : new JSONArray();
				i++;
				SkipSpace(aJSON, ref i);
				// An empty container closes at once, so "{}" and "[ ]" give empty nodes.
				if (i < aJSON.Length && aJSON[i] == (isClass ? '}' : ']'))
				{
					i++;
					return node;
				}
				while (true)
				{
					if (isClass)
					{
						SkipSpace(aJSON, ref i);
						// Keys must be quoted, because the Expect inside ParseString throws on a
						// bare key.
						string key = ParseString(aJSON, ref i);
						Expect(aJSON, ref i, ':');
						node[key] = ParseElement(aJSON, ref i);
					}
					else
						node.Add(null, ParseElement(aJSON, ref i));
					SkipSpace(aJSON, ref i);
					// After a comma the loop reads another element, so a trailing comma, as in
					// "[1,]", reaches the scalar branch at ']' and throws there.
					if (i < aJSON.Length && aJSON[i] == ',')
					{
						i++;
						continue;
					}
					Expect(aJSON, ref i, isClass ? '}' : ']');
					return node;
				}
			}
			if (c == '"')
				return new JSONData(ParseString(aJSON, ref i));
			int start = i;
			// A scalar runs to the next delimiter or whitespace and is kept unchecked, so "12.5}"
			// yields "12.5", and a bare word such as abc parses as text.
			while (i < aJSON.Length && ",:{}[]\" \t\r\n".IndexOf(aJSON[i]) < 0)
				i++;
			if (i == start)
				throw new Exception("JSON Parse: unexpected '" + c + "' at " + i);
			return new JSONData(aJSON.Substring(start, i - start));
		}

		static string ParseString(string aJSON, ref int i)
		{
			Expect(aJSON, ref i, '"');
			StringBuilder token = new StringBuilder();
			while (true)
			{
				if (i >= aJSON.Length)
					throw new Exception("JSON Parse: unterminated string");
				char c = aJSON[i++];
				if (c == '"')
					return token.ToString();
				if (c != '\\')
				{
					token.Append(c);
					continue;
				}
				char e = aJSON[i++];
				switch (e)
				{
				case 'n': token.Append('\n'); break;
				case 'r': token.Append('\r'); break;
				case 't': token.Append('\t'); break;
				case 'b': token.Append('\b'); break;
				case 'f': token.Append('\f'); break;
				case 'u':
					token.Append((char)int.Parse(aJSON.Substring(i, 4), NumberStyles.AllowHexSpecifier));
					i += 4;
					break;
				// Any other escaped character is kept as itself, so \" and \\ give the quote and
				// the backslash.
				default: token.Append(e); break;
				}
			}
		}

		static void SkipSpace(string aJSON, ref int i)
		{
			while (i < aJSON.Length && char.IsWhiteSpace(aJSON[i]))
				i++;
		}

		static void Expect(string aJSON, ref int i, char c)
		{
			// Whitespace is skipped before the expected character, so spaces around ':' and before
			// a closing bracket are accepted.
			SkipSpace(aJSON, ref i);
			if (i >= aJSON.Length || aJSON[i] != c)
				throw new Exception("JSON Parse: expected '" + c + "' at " + i);
			i++;
		}
	}
	// End of JSONNode

	public class JSONArray : JSONNode
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex]
		{
			get
			{
				// Past either end a JSONLazyCreator comes back, which compares equal to null.
				if (aIndex < 0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this);
				return m_List[aIndex];
			}
		}

		public override int Count
		{
			get { return m_List.Count; }
		}

		/// <summary>
		/// The key is ignored, and items keep the order in which they were added.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}
	}
	// End of JSONArray

	/// <summary>
	/// Stands for a key or index that is not there: it reads as empty and compares equal to null.
	/// </summary>
	public class JSONLazyCreator : JSONNode
	{
		public JSONLazyCreator(JSONNode aNode)
		{
		}

		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
		}

		/// <summary>
		/// Value stays the inherited empty string, so a missing entry reads as "", as 0 through
		/// AsInt and as false through AsBool.
		/// </summary>
		public override string ToString()
		{
			return string.Empty;
		}
	}
	// End of JSONLazyCreator
}
