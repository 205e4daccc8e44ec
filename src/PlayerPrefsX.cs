/*
 * Keeps bools and arrays on PlayerPrefs, each under its own key as one string. A bool is "1" or
 * "0", a bool array one such character per entry, int and float arrays their numbers joined by
 * '|' (floats in the invariant culture, round-trip format; a Vector3 takes three of them, a
 * Quaternion four), and a string array each entry as its length, ':' and its text. A Set answers
 * false when PlayerPrefs refuses the value; a missing key reads as false or an empty array.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetBool (string key, bool value)
	{
		return SetString(key, value ? "1" : "0");
	}

	public static bool GetBool (string key)
	{
		return PlayerPrefs.GetString(key) == "1";
	}

	public static bool SetBoolArray (string key, bool[] boolArray)
	{
		StringBuilder text = new StringBuilder();
		foreach (bool value in boolArray)
			text.Append(value ? '1' : '0');
		return SetString(key, text.ToString());
	}

	public static bool[] GetBoolArray (string key)
	{
		string text = PlayerPrefs.GetString(key);
		bool[] boolArray = new bool[text.Length];
		for (int i = 0; i < text.Length; i++)
			boolArray[i] = text[i] == '1';
		return boolArray;
	}

	public static bool SetIntArray (string key, int[] intArray)
	{
		string[] numbers = new string[intArray.Length];
		for (int i = 0; i < intArray.Length; i++)
			numbers[i] = intArray[i].ToString(CultureInfo.InvariantCulture);
		return SetString(key, string.Join("|", numbers));
	}

	public static int[] GetIntArray (string key)
	{
		string[] numbers = GetNumbers(key);
		int[] intArray = new int[numbers.Length];
		for (int i = 0; i < numbers.Length; i++)
			intArray[i] = int.Parse(numbers[i], CultureInfo.InvariantCulture);
		return intArray;
	}

	public static bool SetStringArray (string key, string[] stringArray)
	{
		StringBuilder text = new StringBuilder();
		foreach (string value in stringArray)
		{
			// Unity never hands out a null string field, so a null entry is kept as an empty one.
			string entry = value ?? string.Empty;
			text.Append(entry.Length.ToString(CultureInfo.InvariantCulture)).Append(':').Append(entry);
		}
		return SetString(key, text.ToString());
	}

	public static string[] GetStringArray (string key)
	{
		string text = PlayerPrefs.GetString(key);
		List<string> stringList = new List<string>();
		int index = 0;
		while (index < text.Length)
		{
			int colon = text.IndexOf(':', index);
			int length = int.Parse(text.Substring(index, colon - index), CultureInfo.InvariantCulture);
			stringList.Add(text.Substring(colon + 1, length));
			index = colon + 1 + length;
		}
		return stringList.ToArray();
	}

	public static bool SetVector3Array (string key, Vector3[] vector3Array)
	{
		float[] floats = new float[vector3Array.Length * 3];
		for (int i = 0; i < vector3Array.Length; i++)
		{
			floats[i * 3] = vector3Array[i].x;
			floats[i * 3 + 1] = vector3Array[i].y;
			floats[i * 3 + 2] = vector3Array[i].z;
		}
		return SetFloats(key, floats);
	}

	public static Vector3[] GetVector3Array (string key)
	{
		float[] floats = GetFloats(key);
		Vector3[] vector3Array = new Vector3[floats.Length / 3];
		for (int i = 0; i < vector3Array.Length; i++)
			vector3Array[i] = new Vector3(floats[i * 3], floats[i * 3 + 1], floats[i * 3 + 2]);
		return vector3Array;
	}

	public static bool SetQuaternionArray (string key, Quaternion[] quaternionArray)
	{
		float[] floats = new float[quaternionArray.Length * 4];
		for (int i = 0; i < quaternionArray.Length; i++)
		{
			floats[i * 4] = quaternionArray[i].x;
			floats[i * 4 + 1] = quaternionArray[i].y;
			floats[i * 4 + 2] = quaternionArray[i].z;
			floats[i * 4 + 3] = quaternionArray[i].w;
		}
		return SetFloats(key, floats);
	}

	public static Quaternion[] GetQuaternionArray (string key)
	{
		float[] floats = GetFloats(key);
		Quaternion[] quaternionArray = new Quaternion[floats.Length / 4];
		for (int i = 0; i < quaternionArray.Length; i++)
			quaternionArray[i] = new Quaternion(floats[i * 4], floats[i * 4 + 1], floats[i * 4 + 2], floats[i * 4 + 3]);
		return quaternionArray;
	}

	private static bool SetFloats (string key, float[] floats)
	{
		string[] numbers = new string[floats.Length];
		for (int i = 0; i < floats.Length; i++)
			numbers[i] = floats[i].ToString("R", CultureInfo.InvariantCulture);
		return SetString(key, string.Join("|", numbers));
	}

	private static float[] GetFloats (string key)
	{
		string[] numbers = GetNumbers(key);
		float[] floats = new float[numbers.Length];
		for (int i = 0; i < numbers.Length; i++)
			floats[i] = float.Parse(numbers[i], CultureInfo.InvariantCulture);
		return floats;
	}

	// The numbers stored under key; none when the key is missing or the array was empty.
	private static string[] GetNumbers (string key)
	{
		string text = PlayerPrefs.GetString(key);
		if (text.Length == 0)
			return new string[0];
		return text.Split('|');
	}

	// PlayerPrefs throws PlayerPrefsException when it cannot keep a value.
	private static bool SetString (string key, string value)
	{
		try
		{
			PlayerPrefs.SetString(key, value);
		}
		catch (PlayerPrefsException)
		{
			return false;
		}
		return true;
	}
}
