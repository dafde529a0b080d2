/*
 * The growth table (Resources/Data/Growth): one Param per level in order, Growth[Level - 1] holding
 * the experience needed to leave that level and the health and attack at it; the last row is the
 * maximum level.
 */
using UnityEngine;
using System.Collections.Generic;

public class EntityGrowth : ScriptableObject
{
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param
	{
		public int Level;
		public int Experience;
		public int Health;
		public int Attack;
	}
}
