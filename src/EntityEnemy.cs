/*
 * The enemy table (Resources/Data/Enemy): one Param per enemy type, indexed by
 * MonsterScript.Status.Type. Ratio is the seconds between shot tries and Probability the percent
 * chance that a try fires.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityEnemy : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int Health;
		public int Attack;
		public int Score;
		public float Speed;
		public float Ratio;
		public int Probability;
	}
}
