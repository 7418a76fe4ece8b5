/*
 * Converts strings both ways. decode reads Base64 as UTF-8 and XORs each char with KEY, repeated.
 * encode XORs first, then Base64-encodes. One lazily created instance is shared, and many tag,
 * animation and coroutine names in other files pass through decode.
 */
using System;
using UnityEngine;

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
		return xorMessage(System.Text.Encoding.UTF8.GetString(bytes));
	}

	public string encode(string text)
	{
		byte[] inArray = System.Text.Encoding.UTF8.GetBytes(xorMessage(text));
		return Convert.ToBase64String(inArray);
	}

	private string xorMessage(string message)
	{
		try
		{
			if (message == null)
			{
				return null;
			}
			char[] key = KEY.ToCharArray();
			char[] chars = message.ToCharArray();
			int length = chars.Length;
			int keyLength = key.Length;
			char[] output = new char[length];
			for (int i = 0; i < length; i++)
			{
				// The key index wraps, so char 6 uses key[0] again. Because XOR undoes itself, the
				// same routine serves both directions.
				output[i] = (char)(chars[i] ^ key[i % keyLength]);
			}
			return new string(output);
		}
		catch (Exception)
		{
			return null;
		}
	}
}
