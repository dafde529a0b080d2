/*
 * Loads the game's data tables from Resources: the growth table, the enemy table and six area
 * stage lists. Each is read as an asset whose param list is appended to a serialized list here.
 * Stages groups the six areas and maps a zero-based area index to its list.
 */
using UnityEngine;
using System.Collections.Generic;

public class TableScript : MonoBehaviour {

	[System.Serializable]
	public class Stages {
		public List<EntityStage.Param> Area1;
		public List<EntityStage.Param> Area2;
		public List<EntityStage.Param> Area3;
		public List<EntityStage.Param> Area4;
		public List<EntityStage.Param> Area5;
		public List<EntityStage.Param> Area6;

		public void Load() {
			// AddRange appends, so any entries already present stay in front of the loaded ones.
			Area1.AddRange(Resources.Load<EntityStage>( Entity.Stage.Area1 ).param);
			Area2.AddRange(Resources.Load<EntityStage>( Entity.Stage.Area2 ).param);
			Area3.AddRange(Resources.Load<EntityStage>( Entity.Stage.Area3 ).param);
			Area4.AddRange(Resources.Load<EntityStage>( Entity.Stage.Area4 ).param);
			Area5.AddRange(Resources.Load<EntityStage>( Entity.Stage.Area5 ).param);
			Area6.AddRange(Resources.Load<EntityStage>( Entity.Stage.Area6 ).param);
		}

		public List<EntityStage.Param> AreaAt( int index ) {
			// The index is zero-based: 0 gives Area1 and 3 gives Area4. Any index outside 1 to 5,
			// negative ones included, falls back to Area1.
			switch( index ) {
			case 1:
				return Area2;
			case 2:
				return Area3;
			case 3:
				return Area4;
			case 4:
				return Area5;
			case 5:
				return Area6;
			default:
				return Area1;
			}
		}

		public bool IsLast( int index ) {
			// Only index 5, which is Area6, counts as the last area.
			return ( 5 == index );
		}
	}

	private struct Entity {
		private const string Path = "Data/";
		public const string Growth = "Data/Growth";
		public const string Enemy = "Data/Enemy";
		public struct Stage {
			public const string Area 	= "Data/Area";
			public const string Area1 	= "Data/Area1";
			public const string Area2 	= "Data/Area2";
			public const string Area3 	= "Data/Area3";
			public const string Area4 	= "Data/Area4";
			public const string Area5 	= "Data/Area5";
			public const string Area6 	= "Data/Area6";
		}
	};

	public List<EntityGrowth.Param> Growth;
	public List<EntityEnemy.Param> Enemy;
	public Stages Stage;

	void Awake() {
		// Loading in Awake fills the tables before any Start call in the same scene load.
		Growth.AddRange(Resources.Load<EntityGrowth>( Entity.Growth ).param);
		Enemy.AddRange(Resources.Load<EntityEnemy>( Entity.Enemy ).param);
		Stage.Load();
	}

	void Start () {
	
	}
	
	void Update () {
	
	}
}
