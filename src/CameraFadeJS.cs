/*
 * Draws a full-screen white overlay whose alpha moves toward 0 when fading in and toward 1 when
 * fading out, covering the full range in fadeDuration seconds. It starts fully opaque and fades in
 * from Awake. The fade methods only set the direction and duration, and OnGUI applies them.
 */
using UnityEngine;

public class CameraFadeJS : MonoBehaviour
{
	private Texture2D fadeOutTexture;
	private Color fadeColour = new Color(1, 1, 1, 1);
	public float defaultFadeDuration = 0.5f;
	private float fadeDuration = 0.5f;
	public int drawDepth = -1000;
	private float alpha = 1.0f;
	private int fadeDir = -1;
 
	public void Awake ()
	{
		// A 1x1 white texture is stretched across the screen to form the overlay.
		fadeOutTexture = new Texture2D(1, 1);
		fadeOutTexture.SetPixel(0, 0, fadeColour);
		fadeOutTexture.Apply();
		
		alpha = 1;
		fadeIn();
	}
 
	public void OnGUI ()
	{
		// With fadeDuration 0.5 and a 0.02 s frame, alpha changes by 0.04 on each call.
		alpha += fadeDir*(Time.deltaTime/fadeDuration);
        alpha = Mathf.Clamp01(alpha);	

		// Once alpha reaches 0, nothing is drawn.
		if(alpha > 0)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, alpha);
			GUI.depth = drawDepth;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		}
	}
 
	public void fadeIn ()
	{
		fadeDuration = defaultFadeDuration;
		fadeDir = -1;
	}
	
	public void fadeInTimed (float newFadeDuration)
	{
		fadeDuration = newFadeDuration;
		fadeDir = -1;
	}
 
	public void fadeOut ()
	{
		fadeDuration = defaultFadeDuration;
		fadeDir = 1;
	}
	
	public void fadeOutTimed (float newFadeDuration)
	{
		fadeDuration = newFadeDuration;
		fadeDir = 1;
	}
}
