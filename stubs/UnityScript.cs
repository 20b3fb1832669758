// Stand-in for the UnityScript and Boo runtime helpers that scripts converted from UnityScript call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic array: setting an index past the end grows it.</summary>
	public class Array
	{
		List<object> aItems = new List<object>();
		public object this[int uIndex]
		{
			get { return aItems[uIndex]; }
			set
			{
				while (aItems.Count <= uIndex) aItems.Add(null);
				aItems[uIndex] = value;
			}
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string s) { return int.Parse(s.Trim()); }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object o) { return ((IEnumerable)o).GetEnumerator(); }
		public static void Update(IEnumerator e, object value) { }
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type type)
		{
			return value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
		}
		public static bool EqualityOperator(object a, object b)
		{
			if (a is UnityEngine.Object || b is UnityEngine.Object) return (a as UnityEngine.Object) == (b as UnityEngine.Object);
			return Equals(a, b);
		}
		public static string op_Addition(string s, object o) { return s + o; }
	}
}
