/*
 * Keeps one object per tag alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;
using System;

[Serializable]
public class UniquePersistent : MonoBehaviour
{
	
	public UniquePersistent()
	{
	}
	
	public void Start()
	{
		
		// The count includes this object, so more than one means another copy already exists.
		if ( GameObject.FindGameObjectsWithTag(gameObject.tag).Length > 1){
			Destroy(gameObject);
		}else{
			DontDestroyOnLoad(transform.gameObject);
		}
		
	}
	
	public void Main()
	{
	}
	
}
