/*
 * On mouse release, messages the current LevelInfo to unpause.
 */
using UnityEngine;

public class btnResume : MonoBehaviour 
{
	public void OnMouseUp() 
    {
        LevelInfo.GetCurrent().SendMessage("Unpause");
	}
}
