/*
 * Holds a tree of named values that can be written to indented text and parsed back. Each Atom has
 * a name and a value that is a leaf (string, bool, int and so on), a single Atom or a List<Atom>
 * of children. SetContent turns dictionaries and lists into child lists on the way in. AsString
 * and AsNestedString write the tree as name:value lines with tab-indented bracketed sublists, and
 * Parse with FindClosure reads that text back into a root atom whose leaves are all strings. The
 * implicit operators, ToList and ToDictionary then turn those strings into bools, numbers, vectors
 * and collections on the way out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public partial class Atom
{
	/// <summary>
	/// Key used by Get, Has and the dictionary casts; an empty name makes AsNestedString write the
	/// value without a "name:" prefix.
	/// </summary>
	public string name = "";

	/// <summary>
	/// Holds a leaf (always a string after Parse; bool, int, float and so on when set in code), a
	/// single Atom, or a List&lt;Atom&gt; of children; null is written as nothing.
	/// </summary>
	public object value;

	/// <summary>
	/// Returns the children only when value is a List&lt;Atom&gt;; a leaf or a single Atom gives
	/// null, which Has and HasValue check before use.
	/// </summary>
	public List<Atom> AsList
	{
		get
		{
			if (!(value is List<Atom>))
			{
				return null;
			}
			return (List<Atom>)value;
		}
	}

	/// <summary>
	/// Looks up a child through Get, so a missing key gives null, which the implicit casts turn
	/// into false, 0, "", a zero vector or an empty collection.
	/// </summary>
	public Atom this[string key]
	{
		get
		{
			if (this != null)
			{
				return Get(key);
			}
			return null;
		}
	}

	public Atom()
	{
	}

	public Atom(object value)
	{
		SetContent(value);
	}

	public Atom(string name, object value)
	{
		this.name = name;
		SetContent(value);
	}

	/// <summary>
	/// Stores value in the form that AsString writes and the casts read back. A List&lt;Atom&gt;, a
	/// single Atom, a string, bool, int or null is kept as it is. A dictionary (Flags, Strings,
	/// Numbers) becomes a List&lt;Atom&gt; of atoms named by its keys, and any other list (the
	/// inventory's List&lt;string&gt;) a List&lt;Atom&gt; of unnamed atoms, so that after a save is
	/// written and parsed again the Dictionary and List casts find the list they need.
	/// </summary>
	public void SetContent(object value)
	{
		// Each entry becomes a named child through the two-argument constructor, which calls
		// SetContent again, so nested dictionaries and lists are converted too; keys are stored
		// with ToString.
		if (value is System.Collections.IDictionary dictionary)
		{
			List<Atom> list = new List<Atom>();
			foreach (System.Collections.DictionaryEntry entry in dictionary)
			{
				list.Add(new Atom(entry.Key.ToString(), entry.Value));
			}
			this.value = list;
		}
		else if (value is System.Collections.IList items && !(value is List<Atom>))
		{
			List<Atom> list = new List<Atom>();
			// Items become unnamed children, which Has matches by their string value.
			foreach (object item in items)
			{
				list.Add(new Atom(item));
			}
			this.value = list;
		}
		else
		{
			this.value = value;
		}
	}

	/// <summary>
	/// True when a child has this name or, for unnamed string children such as converted list
	/// items, this exact string value; a non-list atom gives false.
	/// </summary>
	public bool Has(string name)
	{
		if (AsList == null)
		{
			return false;
		}
		return AsList.Any((Atom a) => a.name == name || a.value as string == name);
	}

	/// <summary>
	/// Unlike Has, needs a child with this name whose value is not null; a parsed "name:" line
	/// holds an empty string, which counts as a value.
	/// </summary>
	public bool HasValue(string name)
	{
		if (AsList == null)
		{
			return false;
		}
		return AsList.Any((Atom a) => a.name == name && a.value != null);
	}

	/// <summary>
	/// A value holding a single Atom is returned whatever name is asked for; in a list the first
	/// child with a matching name wins, so later duplicates are never reached by this lookup.
	/// </summary>
	public Atom Get(string name)
	{
		if (value is Atom)
		{
			return value as Atom;
		}
		if (value is List<Atom>)
		{
			foreach (Atom item in value as List<Atom>)
			{
				if (item.name == name)
				{
					return item;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Casts the child's stored value directly with no parsing, so after Parse only string or
	/// object suit T; a missing child gives default(T), such as 0 for int.
	/// </summary>
	public T Get<T>(string name)
	{
		Atom atom = Get(name);
		if (atom != null)
		{
			return (T)atom.value;
		}
		return default(T);
	}

	/// <summary>
	/// Scans one character at a time, building a buffer until a separator decides what it was: the
	/// first ':' of an entry makes it the name, ',' or a newline stores a non-empty buffer as a
	/// trimmed string value, and '[' parses the bracketed block recursively as the entry's child
	/// list. Entries are kept in order and returned under a new unnamed root. Example:
	/// "a:1,b:[c:2]" gives a root list [a="1", b=[c="2"]].
	/// </summary>
	public static Atom Parse(string text)
	{
		List<Atom> list = new List<Atom>();
		Atom atom = new Atom();
		string buffer = "";
		int length = text.Length;
		for (int i = 0; i < length; i++)
		{
			char c = text[i];
			if (c == '[')
			{
				// FindClosure receives the text from this '[' onward and returns what lies between
				// it and its matching ']'.
				string inner = FindClosure(text.Substring(i));
				atom.value = Parse(inner).AsList;
				// Moves i onto the closing ']' and the loop's i++ steps past it; in "b:[c:2]" the
				// '[' at index 2 with inner "c:2" gives i = 2 + 3 + 1 = 6, the ']'.
				i += inner.Length + 1;
				list.Add(atom);
				atom = new Atom();
				buffer = "";
			}
			else if (c == ':' && string.IsNullOrEmpty(atom.name))
			{
				atom.name = buffer.Trim();
				buffer = "";
			}
			else if (c == '\n' || c == ',')
			{
				if (!string.IsNullOrEmpty(buffer))
				{
					atom.value = buffer.Trim();
					list.Add(atom);
					atom = new Atom();
					buffer = "";
				}
				else if (c == '\n' && !string.IsNullOrEmpty(atom.name))
				{
					int nextLine = text.IndexOf('\n', i + 1);
					int nextBracket = text.IndexOf('[', i + 1);
					if (nextBracket < 0 || (nextLine >= 0 && nextLine < nextBracket))
					{
						atom.value = buffer.Trim();
						list.Add(atom);
						atom = new Atom();
						buffer = "";
					}
				}
			}
			else
			{
				buffer += c;
			}
		}
		// Text ending without a separator still yields its last entry, so "a:1" parses to [a="1"].
		if (!string.IsNullOrEmpty(buffer))
		{
			atom.value = buffer.Trim();
			list.Add(atom);
		}
		return new Atom
		{
			value = list
		};
	}

	/// <summary>
	/// Given text that starts at a '[', each '[' found before the next ']' raises depth and each
	/// ']' lowers it; when depth returns to 0 it returns the text between the first '[' and that
	/// ']', so "[x[y]]z" gives "x[y]". With no closing ']' it returns "".
	/// </summary>
	private static string FindClosure(string text)
	{
		int length = text.Length;
		int start = text.IndexOf('[');
		int depth = 0;
		for (int i = 0; i < length;)
		{
			int open = text.IndexOf('[', i);
			int close = text.IndexOf(']', i);
			if (open >= 0 && open < close)
			{
				depth++;
				i = open + 1;
			}
			else
			{
				depth--;
				i = close + 1;
			}
			if (i > length || close < 0)
			{
				break;
			}
			if (depth == 0)
			{
				return text.Substring(start + 1, i - (start + 2));
			}
		}
		return "";
	}

	/// <summary>
	/// Null is false and a stored bool is used as is; anything else is read as lowercased text and
	/// is true if it contains 't' or 'y', so "True" and "yes" give true while "false", "no" and "0"
	/// give false.
	/// </summary>
	public static implicit operator bool(Atom self)
	{
		if (self == null)
		{
			return false;
		}
		if (self.value is bool)
		{
			return (bool)self.value;
		}
		string text = ((string)self).ToLower();
		return text.Contains("t") || text.Contains("y");
	}

	/// <summary>
	/// Null gives 0 and a stored int is returned; any other value is parsed as a string, so "42"
	/// gives 42.
	/// </summary>
	public static implicit operator int(Atom self)
	{
		if (self != null)
		{
			if (!(self.value is int))
			{
				return int.Parse((string)self.value);
			}
			return (int)self.value;
		}
		return 0;
	}

	/// <summary>
	/// Checks a stored float first, parses any non-int value as a string, and widens an int; null
	/// gives 0.
	/// </summary>
	public static implicit operator float(Atom self)
	{
		if (self != null)
		{
			if (self.value is float)
			{
				return (float)self.value;
			}
			if (!(self.value is int))
			{
				return float.Parse((string)self.value);
			}
			return (int)self.value;
		}
		return 0f;
	}

	public static implicit operator double(Atom self)
	{
		if (self != null)
		{
			if (self.value is double)
			{
				return (double)self.value;
			}
			if (self.value is float)
			{
				return (float)self.value;
			}
			if (!(self.value is int))
			{
				return double.Parse((string)self.value);
			}
			return (int)self.value;
		}
		return 0.0;
	}

	/// <summary>
	/// A child list is written out with AsString and other leaves through ToString; a null atom
	/// gives the empty string.
	/// </summary>
	public static implicit operator string(Atom self)
	{
		if (self != null)
		{
			if (!(self.value is string))
			{
				if (!(self.value is List<Atom>))
				{
					return self.value.ToString();
				}
				return self.AsString();
			}
			return (string)self.value;
		}
		return "";
	}

	/// <summary>
	/// Only int, float, double or a List&lt;int&gt;, List&lt;float&gt; or List&lt;double&gt; give a
	/// vector: a number n gives (n, n), a one-item list (a, a) and a longer list its first two
	/// items; anything else, including a string or a List&lt;Atom&gt;, gives zero.
	/// </summary>
	public static implicit operator Vector2(Atom self)
	{
		if (self == null)
		{
			return Vector2.zero;
		}
		float fromInt = ((self.value is int) ? ((float)(int)self) : 0f);
		float fromFloat = ((self.value is float) ? ((float)self) : 0f);
		float fromDouble = ((self.value is double) ? ((float)(double)self) : 0f);
		List<int> ints = ((self.value is List<int>) ? ((List<int>)self.value) : null);
		List<float> floats = ((self.value is List<float>) ? ((List<float>)self.value) : null);
		List<double> doubles = ((self.value is List<double>) ? ((List<double>)self.value) : null);
		if (self != null)
		{
			if (!(self.value is int) && !(self.value is float) && !(self.value is double))
			{
				if (!(self.value is List<int>))
				{
					if (!(self.value is List<float>))
					{
						if (!(self.value is List<double>))
						{
							return Vector2.zero;
						}
						if (doubles.Count < 2)
						{
							if (doubles.Count < 1)
							{
								return Vector2.zero;
							}
							return new Vector2((float)doubles[0], (float)doubles[0]);
						}
						return new Vector2((float)doubles[0], (float)doubles[1]);
					}
					if (floats.Count < 2)
					{
						if (floats.Count < 1)
						{
							return Vector2.zero;
						}
						return new Vector2(floats[0], floats[0]);
					}
					return new Vector2(floats[0], floats[1]);
				}
				if (ints.Count < 2)
				{
					if (ints.Count < 1)
					{
						return Vector2.zero;
					}
					return new Vector2(ints[0], ints[0]);
				}
				return new Vector2(ints[0], ints[1]);
			}
			if (self.value is int)
			{
				return new Vector2(fromInt, fromInt);
			}
			if (self.value is float)
			{
				return new Vector2(fromFloat, fromFloat);
			}
			return new Vector2(fromDouble, fromDouble);
		}
		return Vector2.zero;
	}

	/// <summary>
	/// Follows the Vector2 rules with z added: a number n gives (n, n, 0), a list of one or two
	/// items gets z = 0, and three or more give (a, b, c).
	/// </summary>
	public static implicit operator Vector3(Atom self)
	{
		if (self == null)
		{
			return Vector3.zero;
		}
		float fromInt = ((self.value is int) ? ((float)(int)self) : 0f);
		float fromFloat = ((self.value is float) ? ((float)self) : 0f);
		float fromDouble = ((self.value is double) ? ((float)(double)self) : 0f);
		List<int> ints = ((self.value is List<int>) ? ((List<int>)self.value) : null);
		List<float> floats = ((self.value is List<float>) ? ((List<float>)self.value) : null);
		List<double> doubles = ((self.value is List<double>) ? ((List<double>)self.value) : null);
		if (self != null)
		{
			if (!(self.value is int) && !(self.value is float) && !(self.value is double))
			{
				if (!(self.value is List<int>))
				{
					if (!(self.value is List<float>))
					{
						if (!(self.value is List<double>))
						{
							return Vector3.zero;
						}
						if (doubles.Count < 3)
						{
							if (doubles.Count < 2)
							{
								if (doubles.Count < 1)
								{
									return Vector3.zero;
								}
								return new Vector3((float)doubles[0], (float)doubles[0], 0f);
							}
							return new Vector3((float)doubles[0], (float)doubles[1], 0f);
						}
						return new Vector3((float)doubles[0], (float)doubles[1], (float)doubles[2]);
					}
					if (floats.Count < 3)
					{
						if (floats.Count < 2)
						{
							if (floats.Count < 1)
							{
								return Vector3.zero;
							}
							return new Vector3(floats[0], floats[0], 0f);
						}
						return new Vector3(floats[0], floats[1], 0f);
					}
					return new Vector3(floats[0], floats[1], floats[2]);
				}
				if (ints.Count < 3)
				{
					if (ints.Count < 2)
					{
						if (ints.Count < 1)
						{
							return Vector3.zero;
						}
						return new Vector3((float)ints[0], (float)ints[0], 0f);
					}
					return new Vector3((float)ints[0], (float)ints[1], 0f);
				}
				return new Vector3((float)ints[0], (float)ints[1], (float)ints[2]);
			}
			if (self.value is int)
			{
				return new Vector3(fromInt, fromInt, 0f);
			}
			if (self.value is float)
			{
				return new Vector3(fromFloat, fromFloat, 0f);
			}
			return new Vector3(fromDouble, fromDouble, 0f);
		}
		return Vector3.zero;
	}

	/// <summary>
	/// Unlike the other casts, a non-null atom whose value is not a list gives null here; only a
	/// null atom gives an empty list.
	/// </summary>
	public static implicit operator List<Atom>(Atom self)
	{
		if (self != null)
		{
			return self.AsList;
		}
		return new List<Atom>();
	}

	/// <summary>
	/// These List casts unbox each child's value as it stands through ToList, so the children must
	/// already hold the target type; parsed children hold strings, which suit List&lt;string&gt;
	/// and List&lt;object&gt;.
	/// </summary>
	public static implicit operator List<object>(Atom self)
	{
		if (self != null)
		{
			return self.ToList<object>();
		}
		return new List<object>();
	}

	public static implicit operator List<bool>(Atom self)
	{
		if (self != null)
		{
			return self.ToList<bool>();
		}
		return new List<bool>();
	}

	public static implicit operator List<int>(Atom self)
	{
		if (self != null)
		{
			return self.ToList<int>();
		}
		return new List<int>();
	}

	public static implicit operator List<float>(Atom self)
	{
		if (self != null)
		{
			return self.ToList<float>();
		}
		return new List<float>();
	}

	public static implicit operator List<double>(Atom self)
	{
		if (self != null)
		{
			return self.ToList<double>();
		}
		return new List<double>();
	}

	public static implicit operator List<string>(Atom self)
	{
		if (self != null)
		{
			return self.ToList<string>();
		}
		return new List<string>();
	}

	/// <summary>
	/// The Dictionary casts key each child by name and convert it through CastTo, so parsed strings
	/// do become numbers or bools: [hp="3", mp="5"] as Dictionary&lt;string, int&gt; gives {hp: 3,
	/// mp: 5}.
	/// </summary>
	public static implicit operator Dictionary<string, Atom>(Atom self)
	{
		if (self != null)
		{
			return self.ToDictionary<Atom>();
		}
		return new Dictionary<string, Atom>();
	}

	public static implicit operator Dictionary<string, object>(Atom self)
	{
		if (self != null)
		{
			return self.ToDictionary<object>();
		}
		return new Dictionary<string, object>();
	}

	public static implicit operator Dictionary<string, bool>(Atom self)
	{
		if (self != null)
		{
			return self.ToDictionary<bool>();
		}
		return new Dictionary<string, bool>();
	}

	public static implicit operator Dictionary<string, int>(Atom self)
	{
		if (self != null)
		{
			return self.ToDictionary<int>();
		}
		return new Dictionary<string, int>();
	}

	public static implicit operator Dictionary<string, float>(Atom self)
	{
		if (self != null)
		{
			return self.ToDictionary<float>();
		}
		return new Dictionary<string, float>();
	}

	public static implicit operator Dictionary<string, double>(Atom self)
	{
		if (self != null)
		{
			return self.ToDictionary<double>();
		}
		return new Dictionary<string, double>();
	}

	public static implicit operator Dictionary<string, string>(Atom self)
	{
		if (self != null)
		{
			return self.ToDictionary<string>();
		}
		return new Dictionary<string, string>();
	}

	public object CastTo<T>()
	{
		// Primitive targets go through the implicit operators so parsed strings convert. An Atom
		// target gets the item itself; other types are unboxed directly.
		Type type = typeof(T);
		if (type == typeof(bool))
		{
			return (bool)this;
		}
		if (type == typeof(int))
		{
			return (int)this;
		}
		if (type == typeof(float))
		{
			return (float)this;
		}
		if (type == typeof(double))
		{
			return (double)this;
		}
		if (type == typeof(string))
		{
			return (string)this;
		}
		if (type == typeof(Atom))
		{
			return this;
		}
		return (T)value;
	}

	/// <summary>
	/// Needs a list atom, since it reads AsList; each value is cast with no parsing.
	/// </summary>
	public List<T> ToList<T>()
	{
		return AsList.Select((Atom i) => (T)i.value).ToList();
	}

	/// <summary>
	/// A later child with the same name overwrites an earlier one.
	/// </summary>
	public Dictionary<string, T> ToDictionary<T>()
	{
		Dictionary<string, T> dictionary = new Dictionary<string, T>();
		foreach (Atom item in AsList)
		{
			dictionary[item.name] = (T)item.CastTo<T>();
		}
		return dictionary;
	}

	public string AsString()
	{
		// Depth -1 writes the root list without brackets or indent and trims its final newline. A
		// root [a="1"] gives "a:1", and a root "abc" gives "abc".
		return AsNestedString(-1);
	}

	/// <summary>
	/// depth is the tab count for this atom's lines; children are written at depth + 1 and each
	/// entry at depth 0 or more ends with a newline. A named list is written as "name:", a newline,
	/// then the indented "[", its children and "]", which is the layout Parse's newline rule
	/// expects.
	/// </summary>
	private string AsNestedString(int depth)
	{
		string text = "";
		bool hasName = !string.IsNullOrEmpty(name);
		bool isList = value is List<Atom>;
		if (hasName)
		{
			text = text + CountTabs(depth) + name + ":";
		}
		if (isList)
		{
			text = text + (hasName ? "\n" : "") + CountTabs(depth) + ((depth >= 0) ? "[\n" : "");
			List<Atom> list = (List<Atom>)value;
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				text += list[i].AsNestedString(depth + 1);
			}
			text = text + CountTabs(depth) + ((depth >= 0) ? "]" : "");
		}
		else
		{
			text += value?.ToString();
		}
		if (depth >= 0)
		{
			return text + "\n";
		}
		// At the root a leaf is returned as is, while a list drops the last child's trailing
		// newline.
		if (text.Length == 0 || !isList)
		{
			return text;
		}
		return text.Substring(0, text.Length - 1);
	}

	/// <summary>
	/// A depth of zero or less gives the empty string, which is how the root's -1 gets no indent.
	/// </summary>
	public string CountTabs(int depth)
	{
		StringBuilder stringBuilder = new StringBuilder();
		for (int i = 0; i < depth; i++)
		{
			stringBuilder.Append("\t");
		}
		return stringBuilder.ToString();
	}
}
