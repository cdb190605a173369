/*
 * Keeps a name-keyed table of the two fonts loaded by Init, and builds or destroys GUIText objects
 * that use them. Init must run before FindFont can return a font. A second Init throws, because
 * Dictionary.Add rejects a key already present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TextMgr
{
	static private Dictionary<string, Font> fontRes_ = new Dictionary<string, Font>();
	
	public static bool Init()
	{
		Font font = (Font)Resources.Load ("Fonts/NanumGothic");
		fontRes_.Add("nanumfont", font);
		font = (Font)Resources.Load ("Fonts/NanumGothicBold");
		fontRes_.Add("nanumfont-bold", font);
		return true;
	}
	
    public static GUIText NewText(string text, int x, int y, Color color, string fontName)
    {
        GameObject go = new GameObject("TextObject");
        GUIText guiText = go.AddComponent<GUIText>();
        guiText.font = FindFont(fontName);
        guiText.material.color = color;
        guiText.transform.position = ResMgr.LeftTopCoordToGUI(x, y);
        guiText.text = text;
        return guiText;
    }
    
    public static void ReleaseText(GUIText text)
    {
       	UnityEngine.Object.Destroy(text.gameObject);
    	UnityEngine.Object.Destroy(text);
    }

	public static Font FindFont(string fontName)
	{
		// An unknown name returns null, so NewText then assigns a null font.
		if (fontRes_.ContainsKey(fontName)) {
			return fontRes_[fontName];
		}
		return null;
	}
	
}
