/*
 * One stage area's table (Resources/Data/Area1..6): each Param is a wave, naming the enemy type of
 * each of the five formation places (Enemy1..Enemy5); a negative value leaves that place empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityStage : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int Enemy1;
		public int Enemy2;
		public int Enemy3;
		public int Enemy4;
		public int Enemy5;
	}
}
