using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimpleJSON
{
	/// <summary>
	/// Object node that keeps named children in a Dictionary, so the order of enumeration, index
	/// access and output is the Dictionary's order, which is unspecified.
	/// </summary>
	public class JSONClass : JSONNode, IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		#region implemented abstract members of JSONNode

		/// <summary>
		/// Gets or sets the <see cref="SimpleJSON.JSONClass"/> with the specified aKey.
		/// </summary>
		/// <param name="aKey">A key.</param>
		public override JSONNode this[string aKey]
		{
			get
			{
				// A missing key returns a JSONLazyCreator tied to this node and key instead of
				// null, so chained reads of absent paths do not throw here.
				if (m_Dict.ContainsKey(aKey))
					return m_Dict[aKey];
				else
					return new JSONLazyCreator(this, aKey);
			}
			set
			{
				// Assigning to an existing key replaces its child, so a key never appears twice.
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="SimpleJSON.JSONClass"/> with the specified aIndex.
		/// </summary>
		/// <param name="aIndex">A index.</param>
		public override JSONNode this[int aIndex]
		{
			get
			{
				// An out-of-range index returns null instead of throwing; the setter below ignores
				// it in the same way.
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				// ElementAt walks the dictionary, so index access costs time proportional to the
				// index.
				return m_Dict.ElementAt(aIndex).Value;
			}
			set
			{
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				// The index is turned back into its key, so replacing a child keeps its key and
				// position.
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}

		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		public override int Count
		{
			get { return m_Dict.Count; }
		}

		/// <summary>
		/// Add the specified aKey and aItem.
		/// </summary>
		/// <param name="aKey">A key.</param>
		/// <param name="aItem">A item.</param>
		public override void Add(string aKey, JSONNode aItem)
		{
			// A null or empty key gets a fresh Guid string as its key, so unnamed items never
			// overwrite each other.
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}

		/// <summary>
		/// Remove the specified aKey.
		/// </summary>
		/// <param name="aKey">A key.</param>
		public override JSONNode Remove(string aKey)
		{
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}

		/// <summary>
		/// Remove the specified aIndex.
		/// </summary>
		/// <param name="aIndex">A index.</param>
		public override JSONNode Remove(int aIndex)
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}

		/// <summary>
		/// Remove the specified aNode.
		/// </summary>
		/// <param name="aNode">A node.</param>
		public override JSONNode Remove(JSONNode aNode)
		{
			try
			{
				// First throws when no child matches; the catch turns that into a null return.
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Gets the childs.
		/// </summary>
		/// <value>The childs.</value>
		public override IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach(KeyValuePair<string, JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		#endregion

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		/// <summary>
		/// To the string.
		/// </summary>
		public override string ToString()
		{
			string tmp = "{";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// The opening brace has length 1, so no separator goes before the first entry; any
				// written entry pushes the length past 2.
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + Escape(N.Key) + "\":" + N.Value.ToString();
			}
			tmp += "}";
			return tmp;
		}

		/// <summary>
		/// To the string.
		/// </summary>
		/// <param name="aPrefix">A prefix.</param>
		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				// Same rule as ToString(), but the opening "{ " already has length 2, so the
				// threshold is 3.
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}

		/// <summary>
		/// Serialize the specified aWriter.
		/// </summary>
		/// <param name="aWriter">A writer.</param>
		public override void Serialize(System.IO.BinaryWriter aWriter)
		{
			// Binary layout: class tag byte, int32 child count, then for each child its
			// length-prefixed key followed by the child's own encoding.
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write(m_Dict.Count);
			foreach (string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
	}
	// End of JSONClass
	public class JSONData : JSONNode
	{
		private string m_Data;

		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleJSON.JSONData"/> class.
		/// </summary>
		/// <param name="aData">A data.</param>
		public JSONData(string aData)
		{
			// The non-string constructors go through the As* setters, so every value is held as
			// text in m_Data.
			m_Data = aData;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleJSON.JSONData"/> class.
		/// </summary>
		/// <param name="aData">A data.</param>
		public JSONData(float aData)
		{
			AsFloat = aData;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleJSON.JSONData"/> class.
		/// </summary>
		/// <param name="aData">A data.</param>
		public JSONData(double aData)
		{
			AsDouble = aData;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleJSON.JSONData"/> class.
		/// </summary>
		/// <param name="aData">A data.</param>
		public JSONData(bool aData)
		{
			AsBool = aData;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="SimpleJSON.JSONData"/> class.
		/// </summary>
		/// <param name="aData">A data.</param>
		public JSONData(int aData)
		{
			AsInt = aData;
		}

		#region implemented abstract members of JSONNode
		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public override string Value
		{
			get { return m_Data; }
			set { m_Data = value; }
		}
		#endregion

		/// <summary>
		/// To the string.
		/// </summary>
		public override string ToString()
		{
			return "\"" + Escape(m_Data) + "\"";
		}
		/// <summary>
		/// To the string.
		/// </summary>
		/// <param name="aPrefix">A prefix.</param>
		public override string ToString(string aPrefix)
		{
			return "\"" + Escape(m_Data) + "\"";
		}
		/// <summary>
		/// Serialize the specified aWriter.
		/// </summary>
		/// <param name="aWriter">A writer.</param>
		public override void Serialize(System.IO.BinaryWriter aWriter)
		{
			// Picks the first typed tag whose round trip gives back exactly the stored text,
			// trying int, float, double and bool in that order. Text that matches none of them is
			// written as a plain string.
			var tmp = new JSONData(string.Empty);

			tmp.AsInt = AsInt;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.IntValue);
				aWriter.Write(AsInt);
				return;
			}
			tmp.AsFloat = AsFloat;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.FloatValue);
				aWriter.Write(AsFloat);
				return;
			}
			tmp.AsDouble = AsDouble;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.DoubleValue);
				aWriter.Write(AsDouble);
				return;
			}

			tmp.AsBool = AsBool;
			if (tmp.m_Data == m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.BoolValue);
				aWriter.Write(AsBool);
				return;
			}
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}
	// End of JSONData

	public static class JSON
	{
		/// <summary>
		/// Parse the specified aJSON.
		/// </summary>
		/// <param name="aJSON">A json.</param>
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
