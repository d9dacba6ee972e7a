using UnityEngine;

[ExecuteInEditMode]
public class guiTexture : MonoBehaviour {
	
	public Vector2 absolutePosition = new Vector2(0,0);
    public Vector4 offsetPosition = new Vector4(0,0,0,0);
	public Vector2 relativeSize = new Vector2(0.25f,0.25f);
	public bool prioritiseHeight = true;
	
	public Texture2D texture;

	
	void OnGUI()
	{
		//get our value either on the width or the height
		Vector2 localRelativeSize = new Vector2();
		Vector4 localOffsetPosition = new Vector4();
		// No text here, so only size and position are scaled.
		if(prioritiseHeight)
		{
			localRelativeSize = relativeSize;
			localOffsetPosition = offsetPosition;
		}
		else
		{
			// Multiplying by aspect makes size follow screen width instead of height.
			localRelativeSize = relativeSize * Camera.main.aspect;
            localOffsetPosition = offsetPosition * Camera.main.aspect;
		}
		
		//scale rect based on theoreticaly perfect size
		Rect rect = new Rect();
		rect.width = localRelativeSize.x*Screen.height;
		rect.height = localRelativeSize.y*Screen.height;
		
		if(absolutePosition.magnitude > 0)//if absolute is specified we move the sprite to that location using the centre
		{
			rect.x = absolutePosition.x*Screen.width  -0.5f*rect.width;
			rect.y = absolutePosition.y*Screen.height -0.5f*rect.height;
		}
		else
		{
			// A zero left offset means the right offset in z is used.
			if(localOffsetPosition.x!=0)//if left isnt 0 we place the object based off its top left corner
				rect.x = localOffsetPosition.x*Screen.height;
			else//place based off the right offset
				rect.x = Screen.width - localOffsetPosition.z*Screen.height-rect.width;
			
			if(localOffsetPosition.y!=0)//if top isnt 0 we place the object based off its top left corner
				rect.y = localOffsetPosition.y*Screen.height;
			else//place based off the bottom offset
				rect.y = Screen.height - localOffsetPosition.w*Screen.height-rect.height;
		}
		
		// Drawn as a label, so clicks on it do nothing.
		GUI.Label(rect, texture);
	}
}
