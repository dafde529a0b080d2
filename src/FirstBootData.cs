/*
 * Serializable first-launch settings loaded from the server, including the heart cap and heart
 * recovery time.
 */
using UnityEngine;

// サーバーから読み込む初回起動に必要なデータ
[System.Serializable]
public struct FirstBootData 
{
	public int id;
	public string game_name;
	public string html_path;
	public string method;
	public int max_heart;
	public int recovery_heart_time;
	public string database_name;
}
