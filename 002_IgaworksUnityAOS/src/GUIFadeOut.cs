/*
 * Draws a full-screen black box whose alpha is animated. OUT raises the alpha from 0 to 1 over
 * FADE_TIME and then holds it at 1. IN lowers it from 1 to 0 over 0.3 s and then calls
 * SetFade(NO), which hides the overlay. Update advances the fade, and OnGUI draws it only while
 * enabled.
 */
using UnityEngine;

public class GUIFadeOut
{
	GUISprite bgSprite;
	public const float FADE_TIME = 0.05f;

	float fadeValue;

	public enum Fade { NO, OUT, IN }
	Fade fade;
	float fadeTime;

//===============================================================================
	public GUIFadeOut()
	{
		bgSprite = GUIResMgr.LoadSprite("bg_white-box");
		bgSprite.Size(Util.WIDTH, Util.HEIGHT);

		bgSprite.color = new Color32(0, 0, 0, 0);
	}
	
	bool enable_ = false;
	public bool enable { get{ return enable_; } }

//===============================================================================
	public void Update()
	{
		if(!enable) return;

		ProcessFade();
	}

//===============================================================================
	void ProcessFade()
	{
		if(fade == Fade.OUT)
		{
			fadeTime += Time.deltaTime;
			// For example, after 0.025 s the rate is 0.5, so the overlay is half opaque.
			float rateTime = fadeTime/FADE_TIME;
			
			if(rateTime < 1.0f) 
			{
				fadeValue = rateTime;
			}
			else 
			{
				fadeValue = 1;
			}
		}
		else if(fade == Fade.IN)
		{
			fadeTime += Time.deltaTime;
			float rateTime = fadeTime/0.3f;
			
			if(rateTime < 1.0f) 
			{
				// For example, after 0.15 s the rate is 0.5, so the alpha is 0.5.
				fadeValue = 1-rateTime;
			}
			else 
			{
				SetFade(Fade.NO);
			}
		}
	}

//===============================================================================
	public void OnGUI()
	{
		if(!enable) return;

		// Forces GUI.enabled on so the overlay still draws normally after a dialog has disabled
		// the GUI earlier in the frame.
		GUI.enabled = true;

		bgSprite.color.a = fadeValue;
		bgSprite.OnGUI(true);
	}

//===============================================================================
	public void SetFade(Fade fadeState)
	{
		enable_ = true;
		fade = fadeState;
		// Restarting the timer means each call begins its fade from the start.
		fadeTime = 0;

		if(fadeState == Fade.NO) enable_ = false;
		else enable_ = true;
	}
}
