/*
 * Keeps the preset formation layouts and the list of active enemy groups, and coordinates those
 * groups. Model holds the marker positions enemies fly to and Farm the groups in play; groups are
 * added with AddFarm, released together by Positioning once every member is Ready, and shrunk by
 * RemoveEnemy until empty. RandomTarget hands out a random entry of a random group.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormationScript : MonoBehaviour
{
    [System.Serializable]
    public class FormationKind
    {
        public List<GameObject> Position;
    }
    
    /// <summary>
    /// 隊形一覧
    /// </summary>
    public List<FormationKind> Model;
    
    /// <summary>
    /// 出撃編
    /// </summary>
    public List<FormationKind> Farm;
    
    /// <summary>
    /// 攻撃目標
    /// </summary>
    public GameObject Target;
    
    void Awake()
    {
        foreach (FormationKind f in Model)
        {
            foreach (GameObject g in f.Position) 
            {
                // Markers are only layout points, so their sprites are hidden; every position must
                // carry a SpriteRenderer, or GetComponent returns null and this throws.
                SpriteRenderer spriteRenderer = g.GetComponent<SpriteRenderer>();
                spriteRenderer.enabled = false;
            }
        }
    }
    
    void Start()
    {
        // Farm is recreated here, so any groups added through AddFarm before Start runs are
        // dropped.
        Farm = new List<FormationKind>();
        if (Target == null)
        {
            Target = GameObject.Find("ply_0");
        }
    }
    
    /// <summary>
    /// 編隊追加
    /// </summary>
    /// <param name="item">編隊データ</param>
    public void AddFarm(FormationKind item)
    {
        Farm.Add(item);
    }
    
    /// <summary>
    /// 敵機削除
    /// </summary>
    /// <param name="aFarm">隊形</param>
    /// <param name="aEnemy">オブジェクト名</param>
    public void RemoveEnemy(FormationKind aFarm, GameObject aEnemy)
    {
        if (aFarm.Position.Contains(aEnemy))
        {
            aFarm.Position.Remove(aEnemy);
            Common.GameCanvas.Monster.VanishEnemy(aEnemy);
            // Destroy takes effect at the end of the frame, so aEnemy's position is still readable
            // below.
            Destroy(aEnemy);
            // When the last member is removed, wall recovery is triggered at that enemy's position
            // and the group leaves Farm.
            if (aFarm.Position.Count == 0)
            {
                Common.GameCanvas.Item.WallRecovery(aEnemy.transform.position);
                if (Farm.Contains(aFarm))
                {
                    Farm.Remove(aFarm);
                }
            }
        }
    }
    
    /// <summary>
    /// 整列
    /// </summary>
    public void Positioning(FormationKind aFarm)
    {
        // Null slots are skipped, so a group that is empty or holds only nulls counts as ready and
        // the second loop changes nothing.
        var allReady = true;
        foreach (var p in aFarm.Position)
        {
            if (p != null)
            {
                var script = p.GetComponent<MonsterScript>();
                if (! (script.Control.State == MonsterScript.StateKind.Ready))
                {
                    allReady = false;
                    break;
                }
            }
        }
        if (allReady)
        {
            foreach (var p in aFarm.Position)
            {
                if (p != null)
                {
                    var script = p.GetComponent<MonsterScript> ();
                    script.Control.State = MonsterScript.StateKind.KickOff;
                }
            }
        }
    }
    
    /// <summary>
    /// すべての敵を出撃させない
    /// </summary>
    public void AllEnemyEnabled(bool aEnabled)
    {
        foreach (FormationKind farm in Farm)
        {
            foreach (GameObject enemyObject in farm.Position)
            {
                if (enemyObject != null)
                {
                    var monster = enemyObject.GetComponent<MonsterScript>();
                    monster.SetMoving(aEnabled);
                }
            }
        }
    }
    
    /// <summary>
    /// 攻撃目標（出撃軍）
    /// </summary>
    public GameObject RandomTarget()
    {
        GameObject obj = null;
        if (Farm.Count > 0)
        {
            int farmIndex = UnityEngine.Random.Range(0, Farm.Count);
            // Only one group is drawn; if it is empty the result is null even when other groups
            // still have members.
            if (Farm[farmIndex].Position.Count > 0)
            {
                int positionIndex = UnityEngine.Random.Range(0, Farm[farmIndex].Position.Count);
                obj = Farm[farmIndex].Position[positionIndex];
            }
        }
        return obj;
    }
}
