/*
 * On mouse release, starts a one-second camera fade-out and quits.
 */
using UnityEngine;

public class btnExitApp : MonoBehaviour 
{
	public void OnMouseUp() 
    {
        Camera.main.SendMessage("fadeOutTimed", 1);
        Application.Quit();
	}
}
