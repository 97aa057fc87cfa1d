// Stand-in for the two small script runtimes the scripts import: Boo.Lang.Runtime.RuntimeServices
// (string concatenation) and UnityScript.Lang.Array (a growable list). Neither is served by a registry.
using System.Collections.Generic;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, object right)
		{
			return left + right;
		}
	}
}

namespace UnityScript.Lang
{
	public class Array
	{
		readonly List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public void Add(object item) { items.Add(item); }

		public void Clear() { items.Clear(); }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public Array Concat(Array other)
		{
			Array joined = new Array();
			joined.items.AddRange(items);
			joined.items.AddRange(other.items);
			return joined;
		}
	}
}
