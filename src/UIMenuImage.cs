/*
 * Looks up sprites from the Atlas_ui_0 atlas by name, building a name array once on first lookup
 * and indexing the sprite array at the matching position; an unknown name gives index -1, which
 * throws.
 */
using UnityEngine;

public class UIMenuImage
{
	private static Sprite[] UIMenuSprite = Common.LoadAtlasAll( "Atlas_ui_0" );
	
    private static string[] names = null;
    
    private static void SetSpriteName()
    {
        names = new string[UIMenuSprite.Length];
        
        for (int i = 0; i < names.Length; ++i)
        {
            names[i] = UIMenuSprite[i].name;
        }
    }
    
    public static Sprite GetSpriteByName(string name)
    {
        if (names == null)
        {
            SetSpriteName();
        }
        Sprite result = UIMenuSprite[System.Array.IndexOf(names, name)];
        return result;
    }
}
