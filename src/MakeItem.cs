/*
 * Spawns item prefabs from Hangar under the item container. Start caches the level's drop chance
 * and per-item weights. RandomCreate uses them to decide whether an item drops and which index it
 * gets. WallRecovery and Heart spawn fixed indexes directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class MakeItem : MonoBehaviour
{
	public List<GameObject> Hangar;
	public GameObject Slow;
	/// <summary>
	/// Static, so all MakeItem instances share it, and the value comes from whichever Start ran
	/// last.
	/// </summary>
	private static int randomItemPercent;
	private int [] randomItem;

	void Start()
	{

		randomItemPercent = Common.GameCanvas.Level.PercentageInItems;
		randomItem = Common.GameCanvas.Level.GetItemDropRate();
	}

	//ランダムでデリバリーボックスを生成する関数
	public void RandomCreate(Vector3 position) 
	{
		// Gives 0 to 99; with PercentageInItems 30, the values 0 to 29 drop an item, a 30 percent
		// chance.
		int ByChance = UnityEngine.Random.Range(0, 100);

		//何%の確率でアイテムボックスを生成するか判定する。
		if (ByChance < randomItemPercent) {				
			int num = 0;
			int sumOfIncidenceRate = 0;
			//アイテムがドロップする確率の合計を算出する。
			for (int i = 0; i < randomItem.Length; i++) {				
				sumOfIncidenceRate += randomItem[i];
			}							

			float beforeSumIncidenceRate = 0; 
			// Weighted pick: with weights {5,3,2} the sum is 10, and a roll of 7 falls in (5,8],
			// which selects index 1. If no range matches, num stays 0.
			int itemListNum = UnityEngine.Random.Range(1, sumOfIncidenceRate + 1);
			//アイテムの出現確率と範囲
			for (int i = 0; i < randomItem.Length; i++) {							
				if (beforeSumIncidenceRate < itemListNum && itemListNum <= beforeSumIncidenceRate + randomItem[i]) {
					num = i ;							
					break;
				}
				beforeSumIncidenceRate += randomItem[i];
			}
			//アイテム生成実行
			CreateItem(num, position);
		}
	}
	//回復アイテムインスタンスメソッド
	public void WallRecovery( Vector3 position )
	{
		// すぐに作ると他のアイテムと被るので
		StartCoroutine( Common.DelayAction( 1.0f, delegate() {
			// The enum value is used directly as a Hangar index, so the list order must match
			// Define.State.Item.
			CreateItem( (int)Define.State.Item.WallRecovery, position );
		} ) );
	}
	//ハート生成アイテム
	public void Heart(Vector3 position)
	{
		CreateItem((int)Define.State.Item.Heart, position);
	}

	void CreateItem(int index, Vector3 position)
	{
		// Hangar[index] throws if the index is out of range.
		Common.LoadGameObject(Hangar[index], position, Quaternion.identity).transform.parent = Common.GameCanvas.Container.Item.transform;
	}
}
