/*
 * Loads scenario rows from a Resources asset and groups them by scenarioId, so single passages can
 * be looked up.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataManager : MonoBehaviour
{
    //public
	public List<Entity_scenario.Param>[] LstScenarioData;

    // Use this for initialization
    void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void Init()
	{
		var count = 5;
		LstScenarioData = new List<Entity_scenario.Param>[count + 1];
		for (int i = 0; i < count+1; i++)
		{
			LstScenarioData[i] = new List<Entity_scenario.Param>();
		}
		
		Entity_scenario _Entity_scenario = (Entity_scenario)Resources.Load("Excel/scenario");
		// Only sheet 0 is read, and a scenarioId outside 0..5 throws because there are six
		// buckets.
		foreach(Entity_scenario.Param param in _Entity_scenario.sheets[0].list)
		{
			LstScenarioData[param.scenarioId].Add(param);
		}
	}
	

	/// <summary>
	/// Init must run first; returns the first row with the given passage id, or null.
	/// </summary>
	public Entity_scenario.Param GetPassage(int scenarioid, int passageid)
	{
		foreach (var param in LstScenarioData[scenarioid])
		{
			if (param.passageId == passageid)
				return param;
		}
		return null;
	}
}
