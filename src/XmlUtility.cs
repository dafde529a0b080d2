/*
 * Static helpers that turn objects into XML and back through XmlSerializer, using files, strings
 * or byte arrays. Serializers return the data they were given; deserializers return default(T)
 * when the XML cannot be read into T.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

public class XmlUtility
{
    /// <summary>
    /// FileMode.Create overwrites any existing file.
    /// </summary>
    public static T Serialize<T>(string filename, T data)
	{
		using (var fs = new FileStream(filename, FileMode.Create))
		{
			var xmlSerializer = new XmlSerializer(typeof(T));
			xmlSerializer.Serialize(fs, data);
		}
		return data;
	}

	/// <summary>
	/// UTF8Encoding(false) writes no byte order mark.
	/// </summary>
	public static T SerializeWithUtf8<T>(string filename, T data)
	{
		var utf8 = new UTF8Encoding(false);
		using (var fs = new StreamWriter(filename, false, utf8))
		{
			var xmlSerializer = new XmlSerializer(typeof(T));
			xmlSerializer.Serialize(fs, data);
		}
		return data;
	}

	public static string SerializeToStringWithUtf8<T>(T data)
	{
		using (var textWriter = new StringWriterUTF8())
		{
			var xmlSerializer = new XmlSerializer(typeof(T));
			xmlSerializer.Serialize(textWriter, data);
			return textWriter.ToString();
		}
	}

	public static byte[] SerializeToByte<T>(T data)
	{
		return Encoding.UTF8.GetBytes(SerializeToStringWithUtf8<T>(data));
	}

	/// <summary>
	/// Only parsing errors fall back to default; a missing file throws from the FileStream
	/// constructor, outside the try, and the same holds for DeserializeWithUtf8.
	/// </summary>
	public static T Deserialize<T>(string filename)
	{
		using (var fs = new FileStream(filename, FileMode.Open))
		{
			var xmlSerializer = new XmlSerializer(typeof(T));
			try
			{
				return (T)xmlSerializer.Deserialize(fs);
			}
			catch 
			{
				return default(T);
			}
		}
	}

	public static T DeserializeWithUtf8<T>(string filename)
	{
		var utf8 = new UTF8Encoding(false);
		using (var fs = new StreamReader(filename, utf8))
		{
			var xmlSerializer = new XmlSerializer(typeof(T));
			try
			{
				return (T)xmlSerializer.Deserialize(fs);
			}
			catch 
			{
					return default(T);
			}
		}
	}

	/// <summary>
	/// The finally disposes the reader on both success and failure.
	/// </summary>
	public static T DeserializeFromString<T>(string s)
	{
		var textReader = new StringReader(s);
		var xmlSerializer = new XmlSerializer(typeof(T));
		try
		{
			return (T)xmlSerializer.Deserialize(textReader);
		}
		catch
		{
			return default(T);
		}
		finally
		{
			textReader.Dispose();
		}
	}

	public static T DeserializeFromByte<T>(byte[] b)
	{
		var stream = new MemoryStream(b);
		var xmlSerializer = new XmlSerializer(typeof(T));
		try
		{
			return (T)xmlSerializer.Deserialize(stream);
		}
		catch
		{
			return default(T);
		}
		finally
		{
			stream.Dispose();
		}
	}
	/// <summary>
	/// StringWriter reports UTF-16 by default; overriding Encoding makes the XML declaration say
	/// utf-8, which matches the bytes SerializeToByte produces.
	/// </summary>
	private class StringWriterUTF8 : StringWriter
	{
		public override Encoding Encoding
		{
			get { return Encoding.UTF8; }
		}
	}
}
