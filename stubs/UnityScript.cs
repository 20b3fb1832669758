// Stand-in for the UnityScript runtime helpers that scripts converted from UnityScript call.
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
}
