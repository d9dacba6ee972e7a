/*
 * Applies the inspector value globalVolume to the audio listener every frame.
 */
using UnityEngine;
using System;

[Serializable]
public class Volume : MonoBehaviour
{
		public float globalVolume = 1f;
	
		public Volume()
		{
		
			
		}
	
		public void Start()
		{
		}
	
		public void Update()
		{
				AudioListener.volume = globalVolume;
		}
	
		public void Main()
		{
		}
	
}
