/*
 * AES (CBC, PKCS7) with a fixed key and IV for the save files: Encrypt turns text into Base64 of the
 * cipher of its UTF-8 bytes, Decrypt reverses it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class AesIVUtility
{
	// 256bit の鍵と 128bit の IV
	private const string Key	= "q7Hf2LzR9wXc4VbN8mKp3TgY6dSa1JeU";
	private const string IV		= "Z5rW8tQx2NcB7vLm";

	private static Aes Create()
	{
		Aes aes = Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = Encoding.UTF8.GetBytes( Key );
		aes.IV = Encoding.UTF8.GetBytes( IV );
		return aes;
	}

	/// <summary>
	/// 暗号化 (結果は Base64).
	/// </summary>
	public static string Encrypt( string text )
	{
		byte[] plain = Encoding.UTF8.GetBytes( text );
		using ( Aes aes = Create() )
		using ( ICryptoTransform encryptor = aes.CreateEncryptor() )
		using ( MemoryStream stream = new MemoryStream() )
		{
			using ( CryptoStream crypto = new CryptoStream( stream, encryptor, CryptoStreamMode.Write ) )
			{
				crypto.Write( plain, 0, plain.Length );
			}
			return Convert.ToBase64String( stream.ToArray() );
		}
	}

	/// <summary>
	/// 復号 (Encrypt の結果を戻す).
	/// </summary>
	public static string Decrypt( string text )
	{
		byte[] cipher = Convert.FromBase64String( text );
		using ( Aes aes = Create() )
		using ( ICryptoTransform decryptor = aes.CreateDecryptor() )
		using ( MemoryStream stream = new MemoryStream( cipher ) )
		using ( CryptoStream crypto = new CryptoStream( stream, decryptor, CryptoStreamMode.Read ) )
		using ( StreamReader reader = new StreamReader( crypto, Encoding.UTF8 ) )
		{
			return reader.ReadToEnd();
		}
	}
}
