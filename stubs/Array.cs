/*
 * Stand-in for UnityScript's dynamic array (UnityScript.Lang.Array), which no package serves: the
 * members that GamePlay calls. Setting an index past the end grows the array.
 */
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();

		public int length => items.Count;

		public void Push(object value) => items.Add(value);

		public object Pop()
		{
			object last = items[items.Count - 1];
			items.RemoveAt(items.Count - 1);
			return last;
		}

		public object this[int index]
		{
			get => items[index];
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}
	}
}
