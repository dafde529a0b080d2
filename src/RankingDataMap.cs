using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// RankingMap.
/// </summary>
[System.Serializable]
public partial class RankingDataMap : DataMapper
{
    /// <summary>
    /// キーのデータクラス.
    /// </summary>
    public struct Key
    {
        /// <summary>あなたの順位.</summary>
        public const string MyRankingScore	= "my_ranking_score";
        /// <summary>エラー.</summary>
        public const string Error = "error";
    }

    /// <summary>
    /// あなたの順位.
    /// </summary>
    public RankingScoreMap		MyRankingScore;
    
    /// <summary>
    /// ランキングリスト.
    /// </summary>
    public List<RankingScoreMap> Rankings;

    /// <summary>
    /// エラー
    /// </summary>
    public ErrorMap				Error;

    private static System.Comparison<RankingScoreMap> comparison = (a, b) => (-1 * a.Score) + b.Score;
  
    /// <summary>
    /// Initializes a new instance of the <see cref="RankingDataMap"/> class.
    /// </summary>
    public RankingDataMap()
    {
        initialization();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="RankingDataMap"/> class.
    /// </summary>
    /// <param name="json">Json.</param>
    public RankingDataMap(string json)
    {
        Deserialize(json);
    }
    
    /// <summary>
    /// Initialization this instance.
    /// </summary>
    protected override void initialization()
    {
        MyRankingScore = null;
        Rankings       = null;
        Error          = null;
    }

    /// <summary>
    /// Determines whether this instance is exist.
    /// </summary>
    /// <returns><c>true</c> if this instance is exist; otherwise, <c>false</c>.</returns>
    public override bool IsExist()
    {
        return this.isExist;
    }

    /// <summary>
    /// Deserialize the specified json.
    /// </summary>
    /// <param name="json">Json.</param>
    public override void Deserialize(string json)
    {
        object response_dictionary;
        Dictionary<string, object> dictionary = Json.Deserialize(json) as Dictionary<string, object>;
        if (dictionary == null)
        {
            initialization();
            return;
        }
        this.isExist = true;
        if (dictionary.TryGetValue(Key.MyRankingScore, out response_dictionary)) // 記録がなければnull.
        {
            if (response_dictionary != null && response_dictionary.ToString() != "null")
            {
                MyRankingScore = new RankingScoreMap(response_dictionary);
            }
        }
        this.Rankings = new List<RankingScoreMap>();
        var security = 0;
        bool escape  = false;
        do {
            var key = security.ToString();
            if (dictionary.TryGetValue(key, out response_dictionary))
            {
                this.Rankings.Add(new RankingScoreMap(response_dictionary));
            } else {
                escape = true;
            }
            security++;
        } while (security < 30 && !escape);
        this.Rankings.Sort(comparison);
        if (dictionary.TryGetValue(Key.Error, out response_dictionary))
        {
            this.Error = new ErrorMap(response_dictionary);
        }
    }

    /// <summary>
    /// Serialize this instance.
    /// </summary>
    public override string Serialize()
    {
        return "Unimplemented";
    }
}
