/*
 * Reads and writes text files in a subfolder of the persistent data path, passing contents through
 * AesIVUtility.Encrypt on write and Decrypt on read. GetPath creates the folder on demand, so
 * every call also works on a fresh install. Read throws if the file is missing.
 */
using UnityEngine;
using System.IO;
using System.Text;

public class FileExtension
{
	private string GetPath()
	{
		string path = Application.persistentDataPath + "/";
		if (!Directory.Exists(path + "@Bookshelf/"))
		{
			Directory.CreateDirectory(path + "@Bookshelf/");
		}
		return path + "@Bookshelf/";
	}

	public void Write(string filename, string text)
	{
		var path = GetPath() + filename;
		text = AesIVUtility.Encrypt(text);
		File.WriteAllText(path, text, Encoding.UTF8);
	}

	public string Read(string filename)
	{
		var path = GetPath() + filename;
		var text = File.ReadAllText(path, Encoding.UTF8);
		text = AesIVUtility.Decrypt(text);
		return text;
	}

	public void Delete(string filename)
	{
		File.Delete(GetPath() + filename);
	}

	public bool FileExists(string filename)
	{
		return File.Exists(GetPath() + filename);
	}

	public bool DirExists(string directoryName)
	{
		return Directory.Exists(GetPath() + directoryName);
	}

	/// <summary>
	/// Parses hexadecimal, so "ff" gives 255; anything unparsable returns value.
	/// </summary>
	public int TryParseToIntWithDefault(string str, int value)
	{
		try
		{
			return int.Parse(str, System.Globalization.NumberStyles.HexNumber);
		}
		catch (System.Exception)
		{
			return value;
		}
	}

	/// <summary>
	/// Parses decimal; "300" overflows a byte and returns value.
	/// </summary>
	public byte TryParseToByteWithDefault(string str, byte value)
	{
		try
		{
			return System.Convert.ToByte(str);
		}
		catch (System.Exception)
		{
			return value;
		}
	}
}
