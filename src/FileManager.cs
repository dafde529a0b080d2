/*
 * Writes a string to a plain text file and reads it back, choosing the file location per platform.
 */
using System.IO;
using System;
using UnityEngine;
// ファイル制御用クラス
public class FileManager
{
	public void writeStringToFile(string str, string filename)
	{
		// ファイルのパス
		string fpath = pathForDocumentsFile(filename);
		// ファイルの書き込み
		FileStream fs = new FileStream(fpath, FileMode.Create, FileAccess.Write);
		StreamWriter sw = new StreamWriter(fs);
		// WriteLine adds a line break, and reading returns the text only up to its first break.
		sw.WriteLine(str);
		sw.Close();
		fs.Close();
		
	}



	/// <summary>
	/// Returns null when the file does not exist.
	/// </summary>
	public string readStringFromFile(string filename)
	{
		// ファイルのパス
		string fpath = pathForDocumentsFile(filename);
		// ファイル存在チェック
		if (File.Exists(fpath))
		{	
			// ファイルの読み込み
			FileStream fs = new FileStream(fpath,FileMode.Open, FileAccess.Read);
			StreamReader sr = new StreamReader(fs);
			String strLine = null;
			strLine = sr.ReadLine();
			sr.Close();
			fs.Close();
			return strLine;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// On iOS it drops the last five characters and the last segment of dataPath, then appends
	/// Documents; elsewhere the file sits in the parent folder of persistentDataPath.
	/// </summary>
	public string pathForDocumentsFile( string filename )
	{
		if( Application.platform == RuntimePlatform.IPhonePlayer )
		{
			string path = Application.dataPath.Substring( 0, Application.dataPath.Length - 5 );
			path = path.Substring( 0, path.LastIndexOf( '/' ) );
			return Path.Combine( Path.Combine( path, "Documents" ), filename );
		}
		else
		{
			string path = Application.persistentDataPath;
			path = path.Substring(0, path.LastIndexOf( '/' ) );
			return Path.Combine (path, filename);
		}
	}
}
