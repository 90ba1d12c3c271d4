// Stand-in for the UnityScript runtime (UnityScript.Lang.Array and UnityBuiltins) that the decompiled scripts
// call: a growable list of values, and number parsing with the invariant culture, so that what the scripts write
// with op_Addition or ToString() reads back the same.
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array
	{
		private List<object> items = new List<object>();

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
		}

		public void Add(object value)
		{
			items.Add(value);
		}

		public void clear()
		{
			items.Clear();
		}
	}

	public static class UnityBuiltins
	{
		public static float parseFloat(string value)
		{
			return float.Parse(value, CultureInfo.InvariantCulture);
		}

		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}
	}
}
