/*
 * On mouse release, asks the current LevelInfo to load levelToLoad, which defaults to "reset".
 */
using UnityEngine;

public class btnloadViaLevelInfo : MonoBehaviour
{
    public string levelToLoad = "reset";
    public void Update()
    {

    }
	public void OnMouseUp() 
    {
        LevelInfo.GetCurrent().SendMessage("LoadLevel", levelToLoad);
	}
}
