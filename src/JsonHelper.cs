/*
 * JsonUtility cannot read or write a top-level array, so the array is wrapped in an object with a
 * single array field.
 */
using System;
using UnityEngine;

public class JsonHelper
{
	[Serializable]
	private class Wrapper<T>
	{
		public T[] array;
	}

	public static T[] getJsonArray<T>(string json)
	{
		// For example, [1,2] is parsed as { "array": [1,2]}.
		return JsonUtility.FromJson<Wrapper<T>>("{ \"array\": " + json + "}").array;
	}

	public static string arrayToJson<T>(T[] array)
	{
		// The output keeps the wrapper, e.g. {"array":[1,2]}.
		return JsonUtility.ToJson(new Wrapper<T>
		{
			array = array
		});
	}
}
