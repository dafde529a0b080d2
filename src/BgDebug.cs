using UnityEngine;

public class BgDebug : MonoBehaviour
{

	/// <summary>
	/// Debug用フラグ.
	/// </summary>
	private bool ShowLog;

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void OnGUI()
	{
	}
}
