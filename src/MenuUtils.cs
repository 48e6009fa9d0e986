/*
 * Chooses a GUI skin asset by the current screen width and measures text in a named style from it:
 * widths of 1024 or more get the big skin, widths below 800 the small one, all others the medium
 * one.
 */
using UnityEngine;

public static class MenuUtils {
    //Return skin from size of screen
    public static GUISkin getSkin()
    {
		string fileName = "GUI/menu/skins/skin_menu_medium";
		if(Screen.width >= 1024)
		{
			fileName = "GUI/menu/skins/skin_menu_big";
		}
		else if(Screen.width < 800)
		{
			fileName = "GUI/menu/skins/skin_menu_small";
		}
		return (GUISkin)Resources.Load(fileName);
    }

    //Obter tamanho da fonte
    public static Vector2 calculateFont(string aText, string aStyleFont)
    {
        GUIStyle style = MenuUtils.getSkin().GetStyle(aStyleFont);
        return style.CalcSize(new GUIContent(aText));
    }
}
