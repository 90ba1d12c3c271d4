// Stand-in for the Boo runtime that scripts decompiled from UnityScript call (Boo.Lang.Runtime.RuntimeServices):
// joining two values into text and coercing a value to a type. Numbers are written with the invariant culture.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(object left, object right)
		{
			return Convert.ToString(left, CultureInfo.InvariantCulture) + Convert.ToString(right, CultureInfo.InvariantCulture);
		}

		public static object Coerce(object value, Type toType)
		{
			return toType.IsInstanceOfType(value) ? value : Convert.ChangeType(value, toType, CultureInfo.InvariantCulture);
		}
	}
}
