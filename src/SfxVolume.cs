/*
 * Scales every AudioSource on this object by the stored SFX Volume preference, which defaults to 1
 * when unset.
 */
using UnityEngine;
using System;

[Serializable]
public class SfxVolume : MonoBehaviour
{
	
	
		public SfxVolume()
		{
		}
	
		public void Start()
		{
		
				Component[] sources = this.GetComponents(typeof(AudioSource));
		
				foreach (AudioSource source in sources) {
						source.volume = source.volume * PlayerPrefs.GetFloat("SFX Volume", 1f);
				}
		
		}
	
		public void Update()
		{
		
		}
	
		public void Main()
		{
		}
	
}
