/*
 * Inspector-tunable balance values: weapon and item drop weights, weapon intervals, a move speed
 * and an item percentage.
 */
using UnityEngine;


public class GameLevelManager : MonoBehaviour
{

	#region serialize
	public Rate DropRate;
	public Interval WeaponInterval;
	public int MoveSpeed = 50;
	public int PercentageInItems = 10;
	#endregion
	#region inner class
	[System.Serializable]
	public class Rate
	{
		/// <summary>
		/// The default weights add up to 3000.
		/// </summary>
		public int MachineGun = 1170;
		public int ShotGun = 1170;
		public int Laser = 250;
		public int Grenader = 250;
		public int Bomb = 30;
		public int Slow = 60;
		public int WallRecovery = 60;
		public int Heart = 10;
	}
	
	[System.Serializable]
	public class Interval
	{
		public float Normal = 0.1f;
		public float MachineGun = 0.2f;
		public float ShotGun = 0.5f;
		public float Laser = 0.04f;
		public float Grenader = 0.5f;
		public float Bomb = 0.04f;
	}
	#endregion


	public int[] GetItemDropRate()
	{
		// Reads the values from Common.GameCanvas.Level, not from this instance, and returns them
		// in a fixed order that callers index by position, machine gun first and heart last.
		return new int[]
		{
			Common.GameCanvas.Level.DropRate.MachineGun,
			Common.GameCanvas.Level.DropRate.ShotGun,
			Common.GameCanvas.Level.DropRate.Laser,
			Common.GameCanvas.Level.DropRate.Grenader,
			Common.GameCanvas.Level.DropRate.Bomb,
			Common.GameCanvas.Level.DropRate.Slow,
			Common.GameCanvas.Level.DropRate.WallRecovery,
			Common.GameCanvas.Level.DropRate.Heart
		};
	}
}
