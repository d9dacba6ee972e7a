/*
 * On mouse release, deletes all saved PlayerPrefs, including the volume settings and star ranks.
 */
using UnityEngine;

public class btnFullReset : MonoBehaviour 
{
	public void OnMouseUp() 
    {
        PlayerPrefs.DeleteAll();
	}
}
