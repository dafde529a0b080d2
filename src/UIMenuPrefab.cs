/*
 * Resolves prefab paths and loads them with Resources.Load: fixed names build paths under "Ui" or
 * "Prefabs/MenuListPrefab". Two tables indexed by a menu cursor number give the header and the
 * destination screen prefab, where an empty entry means no prefab and gives null. The other
 * getters each load one named part. Resources.Load itself returns null when no asset exists at the
 * built path.
 */
using UnityEngine;

public class UIMenuPrefab
{
	private static readonly string prefabFolder = "Ui";
	private static readonly string menuPrefabFolder = "Prefabs/MenuListPrefab";

	/// <summary>
	/// Paths are relative to a Resources folder, for example "Ui/UI__title_0".
	/// </summary>
	public static readonly string TITLE_UNREGISTERED = prefabFolder + "/UI__title_0";
	public static readonly string TITLE_USER_LOGIN = prefabFolder + "/UI__title_1";
	
	private static readonly string prefabHeart = "UI__heart";

	private static readonly string RANKING_LIST = "RankListManager";
	private static readonly string HEART_LIST = "HeartListManager";
	private static readonly string INVITATION_LIST = "InvitationListManager";
	private static readonly string MESSAGE_BOX_LIST = "MessageBoxListManager";
	
	private static readonly string prefabRanking = "UI__1_0_rank";
	private static readonly string prefabHeartList = "UI__2_name_base";
	/// <summary>
	/// Read by GetPrefabMessageBoxItem, whose valid indexes are 0 to 3.
	/// </summary>
	private static readonly string[] prefabMessageBoxItem = 
		{"UI__4_name_base_0", "UI__4_name_base_1", "UI__4_name_base_2", "UI__4_name_base_3"};
	private static readonly string prefabInvitation = "UI__3_name_base";
	private static readonly string mailIcon = "UI__1_0_mail";
	
	//ヘッダーとリンクのプレハブデータ
	
	//順番変えるならUIMenu.csのeventNumbercharaと見比べて変えること
	private static string[] prefabHeader = { 
		string.Empty, //0.empty
		
		"UI__newhdr",	//1. 通常のフッター
		"UI__newhdr",	//2. 通常のフッター
		"UI__newhdr",		//3. 通常のフッター
		"UI__newhdr",		//4. 通常のフッター
		"UI__newhdr",		//5. 通常のフッター
		"UI__newhdr",		//6. 通常のフッター
		"UI__newhdr",		//7. 通常のフッター
		"UI__newhdr",		//8. 通常のフッター
		"UI__newhdr",		//9. 通常のフッター
		"UI__newhdr",		//10. 通常のフッター
		"UI__newhdr",		//11. 通常のフッター
		"UI__newhdr",		//12. 通常のフッター
		"UI__newhdr",		//13. 通常のフッター
		"UI__newhdr",		//14. 通常のフッター
		"UI__newhdr",		//15. 通常のフッター
		"UI__newhdr",		//16. 通常のフッター
		"UI__newhdr",		//17. 通常のフッター
		"UI__newhdr",		//18. 通常のフッター
		
		string.Empty	,//19.
		string.Empty	,//20.
		string.Empty	,//21.
		string.Empty	,//22.
		string.Empty	,//23.
		string.Empty	,//24.
		string.Empty	,//25.
		string.Empty	,//26.
		string.Empty	,//27.
		string.Empty	,//28.
		string.Empty	,//29.
		string.Empty	,//30.
		string.Empty	,//31.
		string.Empty	,//32.
		string.Empty	,//33.
		string.Empty	,//34.
		string.Empty	,//35.
		string.Empty	,//36.
		string.Empty	,//37.
		string.Empty	,//38.
		string.Empty	,//39.
		string.Empty	,//40.
		string.Empty	,//41.
		string.Empty	,//42.

	};
	
	
	//行き先(それぞれ.prefabを指定)
	
	//順番変えるならUIMenu.csのeventNumbercharaと見比べて変えること
	private static string[] prefabLink = { 
		string.Empty, 	//0.empty
		
		"UI__1_0"	,//1
		"UI__1_1"	,//2
		"UI__1_2"	,//3
		"UI__2_x"	,//4
		"UI__2_0"	,//5
		"UI__2_1"	,//6
		"UI__2_2"	,//7
		"UI__3_0"	,//8
		"UI__3_1"	,//9
		"UI__3_2"	,//10
		"UI__4_0"	,//11
		"UI__4_A1"	,//12
		"UI__4_A2"	,//13
		"UI__4_B1"	,//14
		"UI__4_B2"	,//15
		"UI__4_C1"	,//16
		"UI__4_C2"	,//17
		"UI__5_0"	,//18
		"UI__E_x"	,//19
		"UI__E_0"	,//20
		"UI__E_1"	,//21
		"Loading_0"	,//22
		"UI__web_0"	,//23
		"UI__web_0"	,//24
		string.Empty	,//25.
		"UI__tutorial_0"	,//26
		"UI__tutorial_1"	,//27
		"UI__tutorial_2"	,//28
		"UI__5_1_0"	,//29
		"UI__5_1_1"	,//30
		"UI__5_1_2"	,//31
		"UI__5_2"	,//32
		"UI__5_3"	,//33
		string.Empty	,//34.
		"UI__4_D1"	,//35
		"UI__4_D2"	,//36
		"UI__4_E1"	,//37
		"UI__4_E2"	,//38
		"UI__ItemSelect"	,//39
		"UI__tutorial_3"	,//40
		"UI__5_1_3"	,//41
		"UI__5_4"	,//42
		string.Empty	,//43.

	};

	//リンク先のデータを読み込む
	public static GameObject GetPrefabLink(int cursor)
	{
		// Valid cursors are 0 to 43; any other value throws IndexOutOfRangeException. For example
		// cursor 1 loads "Ui/UI__1_0", while cursor 25 holds an empty string and returns null
		// without loading.
		if(prefabLink[cursor] != string.Empty){
			return Resources.Load<GameObject>(prefabFolder+"/"+prefabLink[cursor]);
		}
		else{
			return null;
		}
	}
	
	//ヘッダーデータを読み込む
	public static GameObject GetPrefabHeader(int cursor)
	{	
		// Valid cursors are 0 to 42. Cursors 1 to 18 all load "Ui/UI__newhdr"; 0 and 19 to 42
		// return null without loading.
		if(prefabHeader[cursor] != string.Empty){
			GameObject header = Resources.Load<GameObject>(prefabFolder+"/"+prefabHeader[cursor]);
			return header;
		}
		else{
			return null;
		}
	}
	
	//ハート
	public static GameObject GetUIHeart()
	{
		return Resources.Load<GameObject>(prefabFolder+"/"+prefabHeart);
	}
	public static GameObject GetPrefabMessageBoxItem(int var)
	{
		// An index outside 0 to 3 throws IndexOutOfRangeException.
		return Resources.Load<GameObject>(prefabFolder+"/"+prefabMessageBoxItem[var]);
	}
	
	public static GameObject GetPrefabInvitation()
	{
		return Resources.Load<GameObject>(prefabFolder+"/"+prefabInvitation);
	}
	
	public static GameObject GetPrefabRanking()
	{
		return Resources.Load<GameObject>(prefabFolder+"/"+prefabRanking);
	}
	
	public static GameObject GetPrefabHeartList()
	{
		return Resources.Load<GameObject>(prefabFolder+"/"+prefabHeartList);
	}
	
	//新規リスト生成
	public static GameObject GetPrefabMenuList(string var)
	{
		// Any name other than the four below falls back to the ranking list; Equals is
		// case-sensitive, so "Heart" also loads RankListManager, and a null name throws
		// NullReferenceException.
		string prefabMenuList = RANKING_LIST;
		if(var.Equals("ranking")){
			prefabMenuList = RANKING_LIST;
		}
		else if(var.Equals("heart")){
			prefabMenuList = HEART_LIST;
		}
		else if(var.Equals("invitation")){
			prefabMenuList = INVITATION_LIST;
		}
		else if(var.Equals("messagebox")){
			prefabMenuList = MESSAGE_BOX_LIST;
		}

		// For example "heart" loads "Prefabs/MenuListPrefab/HeartListManager".
		return Resources.Load<GameObject>(menuPrefabFolder+"/"+prefabMenuList);
	}
	
	//UIパーツの読み込み
	public static GameObject GetUIPart(string var)
	{
		GameObject result = null;
		// Only "mail_icon" loads anything; every other name returns null.
		switch(var)
		{
			case "mail_icon":
				result = Resources.Load<GameObject>(prefabFolder+"/"+mailIcon);
				break;
		}
		return result;
		
	}
}
