/*
 * The Space key or a mouse press asks the current LevelInfo to load "next" by message.
 */
using UnityEngine;

public class btnContinue : MonoBehaviour 
{
	public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            LevelInfo.GetCurrent().SendMessage("LoadLevel", "next");
        }

    }
	public void OnMouseDown() 
    {
        LevelInfo.GetCurrent().SendMessage("LoadLevel", "next");
	}
}
