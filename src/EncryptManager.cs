using System;
using UnityEngine;

/// <summary>
/// Lazy singleton for base64 plus repeating-key XOR of lookup strings; it is not thread-safe.
/// </summary>
public class EncryptManager
{
	public const string KEY = "tDn3Rh";

	private static EncryptManager instance;

	public static EncryptManager getInstance()
	{
		if (instance == null)
		{
			instance = new EncryptManager();
		}
		return instance;
	}

	public string decode(string text)
	{
		byte[] bytes = Convert.FromBase64String(text);
		// XOR works on UTF-16 chars after UTF-8 decoding, so encode and decode are exact inverses
		// only when the UTF-8 round trip keeps the XOR output intact.
		string result = xorMessage(System.Text.Encoding.UTF8.GetString(bytes));
		return result;
	}

	public string encode(string text)
	{
		byte[] inArray = System.Text.Encoding.UTF8.GetBytes(xorMessage(text));
		string result = Convert.ToBase64String(inArray);
		return result;
	}

	private string xorMessage(string message)
	{
		try
		{
			if (message == null)
			{
				return null;
			}
			char[] array = KEY.ToCharArray();
			char[] array2 = message.ToCharArray();
			int num = array2.Length;
			int num2 = array.Length;
			char[] array3 = new char[num];
			for (int i = 0; i < num; i++)
			{
				// The key repeats: character i uses key[i % 6].
				array3[i] = (char)(array2[i] ^ array[i % num2]);
			}
			array2 = null;
			array = null;
			return new string(array3);
		}
		catch (Exception)
		{
			// Any failure returns null, and callers pass the result straight on.
			return null;
		}
	}
}
