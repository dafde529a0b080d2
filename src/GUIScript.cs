/*
 * Spawns in-game HUD effects from prefabs held in Hangar and parents each one under the game
 * canvas HUD: danger, warning, chain start, chain count, rating and fever. Each show method
 * creates its object only when the matching slot in Items is empty, so repeated calls do nothing
 * while one is shown. Hangar is indexed by GuiKind value, so its inspector order must match the
 * enum. Danger also drives a repeating alarm sound until CloseDanger cancels it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GUIScript : MonoBehaviour {
	public enum GuiKind {
		Danger       =0,
		Warning      =1,
		ChainResult  =2,
		Good         =3,
		Great        =4,
		Excellent    =5,
		ChainStart   =6,
		Fever        =7,
	};
	[System.Serializable]
	public class GuiHangar {
		public GameObject	Instance;
		public GuiKind		Type;
	}

	/// <summary>
	/// Position i must hold the prefab for GuiKind i; for example, index 6 holds the chain-start
	/// prefab.
	/// </summary>
	public List<GuiHangar> Hangar;

	[System.Serializable]
	public class UiItems {
		public GameObject	Danger;
		public GameObject	Warning;
		public GameObject	ChainResult;
		public GameObject	Evaluation;
		public GameObject	ChainStart;
		public GameObject	Fever;
	}
	public UiItems	Items;

	protected struct Method {
		/// <summary>
		/// Must match the LoopSoundSE method name exactly, because InvokeRepeating and CancelInvoke
		/// look the method up by this string.
		/// </summary>
		public const string LoopSoundSE = "LoopSoundSE";
	};

	public void ShowDanger() {
		if ( Items.Danger == null ) {
			Items.Danger = Common.LoadGameObject( Hangar [ (int)GuiKind.Danger ].Instance, 0, 0, 0, Quaternion.identity );
			Items.Danger.name = Hangar [ (int)GuiKind.Danger ].Instance.name;
			Items.Danger.transform.parent = Common.GameCanvas.Container.Hud.transform;
			// The first alarm plays after one second, then once per second until CloseDanger.
			InvokeRepeating( Method.LoopSoundSE, 1.0f, 1.0f );
		}
	}

	public void CloseDanger() {
		if ( Items.Danger != null ) {
			// Cancels the repeat before destroying, so the alarm stops along with the overlay.
			CancelInvoke( Method.LoopSoundSE );
			Destroy(Items.Danger);
		}
	}

	private void LoopSoundSE() {
		Common.Sound.playSE( Common.Sound.GetSoundFileName( (int)SoundManager.Clip.SE_Emergency ) );
	}

	public void Warning() {
		if ( Items.Warning == null ) {
			Items.Warning = Common.LoadGameObject( Hangar [ (int)GuiKind.Warning ].Instance, 0, 0, 0, Quaternion.identity );
			Items.Warning.name = Hangar [ (int)GuiKind.Warning ].Instance.name;
			Items.Warning.transform.parent = Common.GameCanvas.Container.Hud.transform;
		}
	}

	public void ChainStart( Vector3 position ) {
		if ( Items.ChainStart == null ) {
			Items.ChainStart = Common.LoadGameObject( Hangar [ (int)GuiKind.ChainStart ].Instance, position, Quaternion.identity );
			Items.ChainStart.name = Hangar [ (int)GuiKind.ChainStart ].Instance.name;
			Items.ChainStart.transform.parent = Common.GameCanvas.Container.Hud.transform;
		}
	}

	public void ChainResult( int chain ) {
		if ( Items.ChainResult == null ) {
			Items.ChainResult = Common.LoadGameObject( Hangar [ (int)GuiKind.ChainResult ].Instance, 0, 0, 0, Quaternion.identity );
			Items.ChainResult.name = Hangar [ (int)GuiKind.ChainResult ].Instance.name;
			Items.ChainResult.transform.parent = Common.GameCanvas.Container.Hud.transform;
			// Path inside the chain-result prefab to the digit text; if the path is absent, the
			// count is simply not written.
			Transform number = Items.ChainResult.transform.Find ("chain/number/text");
			if ( number != null ) {
				tk2dTextMesh tmesh = number.GetComponent<tk2dTextMesh>();
				tmesh.text = chain.ToString();
			}
			// Ten or more chains also schedule a rating overlay.
			if ( chain >= 10 ) {
				StartCoroutine( Evaluation( chain ) );
			}
		}
	}

	IEnumerator Evaluation( int chain ) {
		// Shows the rating two seconds after the chain count.
		yield return new WaitForSeconds(2f);
		GameObject g;
		// Thresholds: 30 or more gives Excellent, 20 to 29 gives Great, and 10 to 19 gives Good;
		// for example, chain 25 picks the Great prefab.
		if ( 29 < chain ) {
			g = Hangar [ (int)GuiKind.Excellent ].Instance;
		} else if ( 19 < chain ) {
			g = Hangar [ (int)GuiKind.Great ].Instance;
		} else {
			g = Hangar [ (int)GuiKind.Good ].Instance;
		}
		// Checked after the wait, so a rating already on screen is not replaced.
		if ( Items.Evaluation == null ) {
			Items.Evaluation = Common.LoadGameObject( g, 0, 0, 0, Quaternion.identity );
			Items.Evaluation.name = g.name;
			Items.Evaluation.transform.parent = Common.GameCanvas.Container.Hud.transform;
		}
	}

	public void ShowFever() {
		if ( Items.Fever == null ) {
			Items.Fever = Common.LoadGameObject( Hangar [ (int)GuiKind.Fever ].Instance, 0, 0, 0, Quaternion.identity );
			Items.Fever.name = Hangar [ (int)GuiKind.Fever ].Instance.name;
			Items.Fever.transform.parent = Common.GameCanvas.Container.Hud.transform;
		}
	}

	public void CloseFever() {
		if ( Items.Fever != null ) {
			Destroy(Items.Fever);
		}
	}
}
