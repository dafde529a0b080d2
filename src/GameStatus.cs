/*
 * Holds the coin count and eight item counts, and saves or loads them as UTF-8 XML in a local data
 * file through FileExtension and XmlUtility. Load creates the file with zeroed values when it is
 * missing, then copies the stored values into this instance.
 */
using UnityEngine;

[System.Serializable]
public class GameStatus {
	public int Coin;
	public int HaveItem01;
	public int HaveItem02;
	public int HaveItem03;
	public int HaveItem04;
	public int HaveItem05;
	public int HaveItem06;
	public int HaveItem07;
	public int HaveItem08;

	private const string FileName = "000A.dat";

	/// <summary>
	/// The lock belongs to each instance, so it only orders Save and Load calls made on the same
	/// object.
	/// </summary>
	private object objectLock = new Object();

	public GameStatus() {
		this.Coin = 0;
		HaveItem01 = 0;
		HaveItem02 = 0;
		HaveItem03 = 0;
		HaveItem04 = 0;
		HaveItem05 = 0;
		HaveItem06 = 0;
		HaveItem07 = 0;
		HaveItem08 = 0;
	}

	public void Copy( GameStatus source ) {
		this.Coin = source.Coin;
		HaveItem01 = source.HaveItem01;
		HaveItem02 = source.HaveItem02;
		HaveItem03 = source.HaveItem03;
		HaveItem04 = source.HaveItem04;
		HaveItem05 = source.HaveItem05;
		HaveItem06 = source.HaveItem06;
		HaveItem07 = source.HaveItem07;
		HaveItem08 = source.HaveItem08;
	}

	public void Save() {
		lock ( objectLock ) {
			FileExtension file = new FileExtension();
			GameStatus status = new GameStatus();
			status.Copy( this );
			string xml = XmlUtility.SerializeToStringWithUtf8<GameStatus>( status );
			file.Write( FileName, xml );
		}
	}

	public void Load() {
		lock ( objectLock ) {
			FileExtension file = new FileExtension();
			GameStatus status;
			string xml = string.Empty;
			if ( file.FileExists( FileName ) ) {
				xml = file.Read( FileName );
				status = XmlUtility.DeserializeFromString<GameStatus>( xml );
			} else {
				// On first run, writes the zero defaults so the file exists next time.
				status = new GameStatus();
				xml = XmlUtility.SerializeToStringWithUtf8<GameStatus>( status );
				file.Write( FileName, xml );
			}
			// Copies in place, so existing references to this instance see the loaded values.
			Copy( status );
		}
	}

	public void ChangeCoin( int aCoin ) {
		// Adds a signed amount and clamps the result to 0..Define.Max.Coin; for example, Coin 5
		// with -10 gives 0.
		this.Coin = Mathf.Clamp( this.Coin + aCoin, 0, Define.Max.Coin );
	}
}
