using UnityEngine;

public class lvlStars : MonoBehaviour 
{
	public string levelName = string.Empty;
	public GameObject starsRef;
	public GameObject numberRef;
	public GameObject lockRef;
	// Use this for initialization
	void Start () 
	{
		// Passes levelName to SetLevel on another component of this object, such as btnLoadLevel.
		SendMessage("SetLevel", levelName);
		int starCount = PlayerPrefs.GetInt(levelName+"Stars",-1);
		
		// -1 means no saved rating; Orientation is the one level shown unlocked without one.
		if(starCount == -1 && levelName != "Orientation")//either the player doesnt have it unlocked or the level is somewhere down the line (not designed to be displayed but may have been accidently unlocked if the user beats the final boss level before unlocking the level)
        {
            numberRef.SetActive(false);
            // With the collider off, mouse clicks never reach the load button.
            collider.enabled = false;
        }
        else
        {
            lockRef.SetActive(false);
        }
        // -1 leaves every star in the inactive colour.
        starsRef.SendMessage("SetStars", PlayerPrefs.GetInt(levelName+"Stars",-1));
	}
}
