using UnityEngine;

/// <summary>
/// OnGUI also runs in the editor, so the layout can be previewed without playing.
/// </summary>
[ExecuteInEditMode]
public class guiPause : MonoBehaviour {
	public Vector2 absolutePosition = new Vector2(0,0);
    public Vector4 offsetPosition = new Vector4(0,0,0,0);
	public Vector2 relativeSize = new Vector2(0.25f,0.25f);
	public bool prioritiseHeight = true;
	
	public int fontSize = 52;
	
	int numMoves = 0;

	public GUIStyle guiStyle;

	public void Awake()
    {
        // Scenes loaded while time was stopped start running again.
        Time.timeScale = 1.0f;
    }
	
	void OnGUI()
	{
		//get our value either on the width or the height
		Vector2 localRelativeSize = new Vector2();
		Vector4 localOffsetPosition = new Vector4();
		if(prioritiseHeight)
		{
			localRelativeSize = relativeSize;
			localOffsetPosition = offsetPosition;
			// Font scales against an 800 pixel height, e.g. 52 at 400 px becomes 26; integer
			// division drops fractions.
			guiStyle.fontSize = fontSize * Screen.height/800;
		}
		else
		{
			// Multiplying by aspect turns height-based sizes into width-based ones, e.g. 0.25 *
			// aspect * height equals 0.25 * width.
			localRelativeSize = relativeSize * Camera.main.aspect;
            localOffsetPosition = offsetPosition * Camera.main.aspect;
            guiStyle.fontSize = fontSize * Screen.width / 800;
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
			// Offsets are left, top, right, bottom in x, y, z, w, all as fractions of screen
			// height.
			if(localOffsetPosition.x!=0)//if left isnt 0 we place the object based off its top left corner
				rect.x = localOffsetPosition.x*Screen.height;
			else//place based off the right offset
				rect.x = Screen.width - localOffsetPosition.z*Screen.height-rect.width;
			
			if(localOffsetPosition.y!=0)//if top isnt 0 we place the object based off its top left corner
				rect.y = localOffsetPosition.y*Screen.height;
			else//place based off the bottom offset
				rect.y = Screen.height - localOffsetPosition.w*Screen.height-rect.height;
		}
        // The Pause input toggles even without a click, once a frame, in the repaint of OnGUI's
        // several calls; the label shows the move count.
        if (Input.GetButtonDown("Pause") && Event.current.type == EventType.Repaint || GUI.Button(rect, "moves: " + numMoves + "     " + "\u0008", guiStyle))// pause button as well
        {
	        LevelInfo.GetCurrent().SendMessage("TogglePause");
        }
	}
    public void SetMoves(int moves)
    {
		numMoves = moves;
	}
}
