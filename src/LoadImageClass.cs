/*
 * Downloads an image from a URL in a coroutine and swaps it in as the sprite of this object's
 * SpriteRenderer. It rescales the object so the new sprite covers the same area as the previous
 * one. A reply that parses as a JSON object is treated as a server message and not shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

public class LoadImageClass : MonoBehaviour
{	
	//画像のURLを入れてください。
	string image_url = "http://images.example/img/member/search/148/03.jpg";
	//新しく画像を作って入れておく場所がここ。
	Texture2D texture = new Texture2D (0, 0);	

	public void LoadImage( string url ) {
		image_url = url;
		// The coroutine is started by name, so the string must match the LoadImageUrl method.
		StartCoroutine("LoadImageUrl");
	}

	IEnumerator LoadImageUrl()
	{
		// WWWオブジェクトでtextureに画像を読み込み
		WWW	www = new WWW(image_url);
		// Suspends until the download finishes or fails.
		yield return www;
		
		//エラー出力
		if(www.error != null) {
			string www_error_message = "{\"error\":{\"www_error\":\"www is failed\" }}";
			Log.D( "WWW Error: "+www.error );
			Log.D( www_error_message );
		} else {
			
			//データ部分の取得
			if ( this.GetTextFlag(www) ) {
				// Stops without touching the sprite when the body is JSON or could not be checked.
				yield break;
			}

			// 4) エラーが無いことを確認して
			if (www.error == null)
			{
				// 5) WWWから Texture2D を取得して本物の画像を得て
				www.LoadImageIntoTexture(texture);                
				// 上記のtextureの画像から新しくSpriteを作って、objのImageに入る。
				Sprite sprite = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(0.5f,0.5f));
				
				// Needs a SpriteRenderer that already has a sprite, because its bounds are the
				// size to keep.
				Bounds boundOriginal = this.gameObject.GetComponent<SpriteRenderer> ().sprite.bounds;
				Vector3 scale = this.gameObject.transform.localScale;
				//新しく書き換え。
				this.gameObject.GetComponent<SpriteRenderer> ().sprite = sprite;
				Bounds boundNow = this.gameObject.GetComponent<SpriteRenderer> ().sprite.bounds;
				// Scaling by the ratio of old size to new size keeps the on-screen size; for
				// example, old width 2, new width 4 and scale 1 give an x scale of 0.5. Z is set
				// to 1.
				this.gameObject.transform.localScale = new Vector3( ( scale.x * (boundOriginal.size.x / boundNow.size.x) ), ( scale.y * (boundOriginal.size.y / boundNow.size.y) ), 1);
			}
		}
	}


	/**
	 * 戻りデータがJSONオブジェクトの場合、または解析に失敗した場合に true を返すメソッド
	 * @return bool 画像として読み込まない場合は true
	 */
	bool GetTextFlag( WWW www ) {
		try {
			var dict 			= Json.Deserialize (www.text);
			// Any JSON object counts, whatever its status. Exceptions, including one from a
			// missing status key, also return true. Only a non-dictionary result returns false.
			if ( dict is Dictionary<string, object> ) {
				IDictionary data = dict as Dictionary<string, object>;
				if ( data["status"].Equals("error") ) {}
				return true;
			}
		} catch
		{
			return true;
		}
		return false;
	}
}
