/*
 * The scenario table (Resources/Excel/scenario) as imported from a workbook: one Sheet per worksheet,
 * each row a Param naming its scenario and passage.
 */
using UnityEngine;
using System.Collections.Generic;

public class Entity_scenario : ScriptableObject
{
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet
	{
		public List<Param> list = new List<Param>();
	}

	[System.Serializable]
	public class Param
	{
		public int scenarioId;
		public int passageId;
	}
}
