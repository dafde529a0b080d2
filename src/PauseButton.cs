/*
 * Freezes time-scaled play by setting Time.timeScale to zero when OnClickPause runs.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour {

	public GameObject Hangar;

	void OnClickPause()
	{
		Time.timeScale = 0;
	}
}
