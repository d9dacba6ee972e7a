/*
 * When the win animation ends, sends ShowScore to the object returned by LevelInfo.GetCurrent().
 */
using UnityEngine;
using System;

[Serializable]
public class WinAnimComplete : MonoBehaviour
{
	
	
		public WinAnimComplete()
		{
		}
	
		public void OnWinAnimComplete()
		{
				LevelInfo.GetCurrent().SendMessage("ShowScore");
		}
	
		public void Main()
		{
		}
	
}
