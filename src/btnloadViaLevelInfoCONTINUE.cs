/*
 * The Space key or a mouse release sends the same LoadLevel message with levelToLoad, which
 * defaults to "reset".
 */
using UnityEngine;

public class btnloadViaLevelInfoCONTINUE : MonoBehaviour 
{
	public string levelToLoad = "reset";
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            LevelInfo.GetCurrent().SendMessage("LoadLevel", levelToLoad);
        }
    }
	public void OnMouseUp() 
    {
        LevelInfo.GetCurrent().SendMessage("LoadLevel", levelToLoad);
	}
}
