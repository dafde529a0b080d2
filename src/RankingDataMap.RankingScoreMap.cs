/*
 * Parses ranking server replies into a per-player score record and an error record. Both
 * constructors take an object expected to be a Dictionary<string, object>, as MiniJSON yields, and
 * read each field by the string constants in their Key structs through the
 * TryParseToStringIgnoreNull and TryParseToIntWithDefault helpers. RankingScoreMap keeps one
 * ranking entry, while ErrorMap reduces an error reply to the single Result string.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public partial class RankingDataMap
{
    /// <summary>
    /// ScoreMapクラス.
    /// </summary>
    [System.Serializable]
    public class RankingScoreMap
    {
        /// <summary>
        /// キーのデータクラス.
        /// </summary>
        public struct Key
        {
            /// <summary>ゲーム内UserID.</summary>
            public const string GameUserID  				= "game_user_id";
            
            /// <summary>週ID.</summary>
            public const string WeekID						= "week_id";
            
            /// <summary>スコア.</summary>
            public const string Score						= "score";
            
            /// <summary>最終更新日時.</summary>
            public const string UpdatedAt					= "updated_at";

            /// <summary>5トークユーザーID.</summary>
            public const string FivetalkUserID             = "five_talk_user_id";

            /// <summary>5トーク表示名.</summary>
            public const string FivetalkDisplayName		= "five_talk_display_name";
            
            /// <summary>5トーク画像URL.</summary>
            public const string FivetalkImageUrl			= "five_talk_image_url";
        }
        
        /// <summary> 5トーク表示名 </summary>
        public	string	FivetalkDisplayName;
        /// <summary>ゲーム内UserID.</summary>
        public	string	GameUserID;
        /// <summary>週ID.</summary>
        public	string	WeekID;
        /// <summary>スコア.</summary>
        public	int	Score;
        /// <summary>最終更新日時.</summary>
        public	string	UpdatedAt;
        /// <summary>5トークユーザーID.</summary>
        public	string 	FivetalkUserID;
        /// <summary>5トーク画像URL.</summary>
        public	string	FivetalkImageUrl;

        /// <summary>
        /// Initializes a new instance of the <see cref="RankingScoreMap"/> class.
        /// </summary>
        public RankingScoreMap() 
        {
            // The chained assignment leaves every string field empty rather than null.
            this.GameUserID 		= this.WeekID           = this.UpdatedAt                 = this.FivetalkUserID = this.FivetalkDisplayName = this.FivetalkImageUrl = string.Empty;
            this.Score          = 0;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="RankingScoreMap"/> class.
        /// </summary>
        public RankingScoreMap(object order)
        {
            // The as cast yields null for any other type instead of throwing.
            Dictionary<string, object> dictionary = order as Dictionary<string, object>;
            if (dictionary == null)
            {
                // Non-dictionary input, including null, returns before any field is set; this
                // constructor does not call the parameterless one, so the strings stay null and
                // Score stays 0.
                return;
            }
            this.GameUserID = TryParseToStringIgnoreNull(dictionary, Key.GameUserID);
            this.WeekID		= TryParseToStringIgnoreNull(dictionary, Key.WeekID);
            // Score is the only numeric field and passes an explicit default of 0 to the helper.
            this.Score		= TryParseToIntWithDefault(dictionary, Key.Score, 0);
            this.UpdatedAt	= TryParseToStringIgnoreNull(dictionary, Key.UpdatedAt);
            this.FivetalkUserID				= TryParseToStringIgnoreNull(dictionary, Key.FivetalkUserID);
            this.FivetalkDisplayName		= TryParseToStringIgnoreNull(dictionary, Key.FivetalkDisplayName);
            this.FivetalkImageUrl			= TryParseToStringIgnoreNull(dictionary, Key.FivetalkImageUrl);
        }
    }

    /// <summary>
    /// ErrorMapクラス.
    /// </summary>
    [System.Serializable]
    public class ErrorMap
    {
        /// <summary>
        /// Keys tried in this order when the error value is a dictionary.
        /// </summary>
        public struct Key
        {
            /// <summary>
            /// ゲーム内UserID.
            /// </summary>
            public const string GameUserID = "game_user_id";

            /// <summary>
            /// あなたの順位.
            /// </summary>
            public const string MyRankingScore = "my_ranking_score";
        }

        /// <summary>
        /// Fixed message texts; nothing in this file reads them.
        /// </summary>
        public struct Reason
        {
            /// <summary>
            /// ゲーム内UserIDのバリデーションエラー.
            /// </summary>
            public const string ValidationError = "Validation rule required failed for game_user_id";

            /// <summary>
            /// 5トークユーザーではない.
            /// </summary>
            public const string NotFivetalkUser = "not five talk user";
        }

        /// <summary>エラー内容.</summary>
        public string Result;

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorMap"/> class.
        /// </summary>
        public ErrorMap()
        {
            Result = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorMap"/> class.
        /// </summary>
        /// <param name="order">Order.</param>
        public ErrorMap(object order)
        {
            // Result starts empty so that null or unrecognised input still leaves an empty Result.
            Result = string.Empty;
            var dictionary = order as Dictionary<string, object>;
            if (dictionary == null)
            {
                // A non-dictionary value, such as a plain string, becomes Result through ToString;
                // null keeps it empty.
                if (order != null)
                {
                    Result = order.ToString();
                }
            }
            else
            {
                // Result is still empty here, so game_user_id is always tried first and
                // my_ranking_score only when that gives an empty string.
                if (Result.Equals(string.Empty)) 
                {
                    Result = TryParseToStringIgnoreNull(dictionary, Key.GameUserID);
                }
                if(Result.Equals(string.Empty))
                {
                    Result = TryParseToStringIgnoreNull(dictionary, Key.MyRankingScore);
                }
            }
        }
    }
}
