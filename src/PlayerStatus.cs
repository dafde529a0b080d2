/*
 * Holds the player's level, experience, health, attack and eight item counts, and saves and loads
 * them as UTF-8 XML through FileExtension and XmlUtility. Levels advance using the Growth table in
 * Common.Cache. Row Level-1 gives the experience needed to leave a level, row Level gives the
 * stats of the next level, and the last row caps both level and experience. Load writes a fresh
 * Newborn status when no file exists.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStatus {
	[System.Serializable]
	public class ItemHolder {
		public int Item01;
		public int Item02;
		public int Item03;
		public int Item04;
		public int Item05;
		public int Item06;
		public int Item07;
		public int Item08;
	}

	public int Level;
	public int Experience;
	public int Health;
	public int Attack;
	public ItemHolder Holder;

	private const string FileName = "0000.dat";

	/// <summary>
	/// The lock belongs to each instance, so only calls on the same object are ordered.
	/// </summary>
	private object objectLock = new Object();

	public PlayerStatus() {
		Holder = new ItemHolder();
	}

	public void Copy( PlayerStatus source ) {
		// A stored level of 0 loads as level 1, which IsGrowth and LevelUp need before they do
		// anything.
		Level = Mathf.Max( 1, source.Level );
		Experience = source.Experience;
		Health = source.Health;
		Attack = source.Attack;
		Holder.Item01 = source.Holder.Item01;
		Holder.Item02 = source.Holder.Item02;
		Holder.Item03 = source.Holder.Item03;
		Holder.Item04 = source.Holder.Item04;
		Holder.Item05 = source.Holder.Item05;
		Holder.Item06 = source.Holder.Item06;
		Holder.Item07 = source.Holder.Item07;
		Holder.Item08 = source.Holder.Item08;
	}

	public void Save() {
		lock ( objectLock ) {
			FileExtension file = new FileExtension();
			PlayerStatus status = new PlayerStatus();
			status.Copy( this );
			string xml = XmlUtility.SerializeToStringWithUtf8<PlayerStatus>( status );
			file.Write( FileName, xml );
		}
	}

	public void Load() {
		lock ( objectLock ) {
			FileExtension file = new FileExtension();
			PlayerStatus status;
			string xml = string.Empty;
			if ( file.FileExists( FileName ) ) {
				xml = file.Read( FileName );
				status = XmlUtility.DeserializeFromString<PlayerStatus>( xml );
			} else {
				// With no saved file, starts from Newborn and writes it so later loads find it.
				status = Newborn();
				xml = XmlUtility.SerializeToStringWithUtf8<PlayerStatus>( status );
				file.Write( FileName, xml );
			}
			// Copies into this instance, applying the level floor.
			Copy( status );
		}
	}

	public PlayerStatus Newborn() {
		PlayerStatus status = new PlayerStatus();
		status.Level = 1;
		status.Experience = 0;
		// Starting stats come from the first Growth row.
		status.Health = Common.Cache.Tables.Growth[0].Health;
		status.Attack = Common.Cache.Tables.Growth[0].Attack;
		status.Holder.Item01 = 0;
		status.Holder.Item02 = 0;
		status.Holder.Item03 = 0;
		status.Holder.Item04 = 0;
		status.Holder.Item05 = 0;
		status.Holder.Item06 = 0;
		status.Holder.Item07 = 0;
		status.Holder.Item08 = 0;
		return status;
	}

	public bool IsGrowth( int aExperience = 0 ) {
		bool growth = false;
		int last = Common.Cache.Tables.Growth.Count - 1;
		int maxLevel = Common.Cache.Tables.Growth[last].Level;
		// Only levels 1 to maxLevel-1 can grow; at the top level this returns false whatever the
		// experience.
		if ( Level > 0 && Level < maxLevel ) {
			// Row Level-1 holds the experience needed to leave the current level; for example,
			// level 1 reads row 0.
			int required = Common.Cache.Tables.Growth[Level - 1].Experience;
			// aExperience lets a caller test pending experience without adding it.
			if ( Experience + aExperience >= required ) {
				growth = true;
			}
		}
		return growth;
	}

	public void LevelUp( int aExperience = 0 ) {
		int last = Common.Cache.Tables.Growth.Count - 1;
		int maxLevel = Common.Cache.Tables.Growth[last].Level;
		if ( Level > 0 && Level < maxLevel ) {
			int maxExperience = Common.Cache.Tables.Growth[last].Experience;
			int required = Common.Cache.Tables.Growth[Level - 1].Experience;
			// Carries over the surplus: 120 experience with 100 required leaves 20. The result is
			// clamped to 0 up to the last row's experience, so being short of the requirement
			// leaves 0.
			Experience = Mathf.Clamp( Experience + aExperience - required, 0, maxExperience );
			// Stats come from row Level, the row for the new level, read before Level is
			// incremented.
			Attack = Common.Cache.Tables.Growth[Level].Attack;
			Health = Common.Cache.Tables.Growth[Level].Health;
			Level++;
		}
	}

	public void AddExperience( int aExperience ) {
		int last = Common.Cache.Tables.Growth.Count - 1;
		int maxExperience = Common.Cache.Tables.Growth[last].Experience;
		// Capped at the last row's experience and never below zero.
		Experience = Mathf.Clamp( Experience + aExperience, 0, maxExperience );
	}
}
