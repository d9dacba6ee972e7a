/*
 * Destroys its own game object delay seconds after Start; a delay of zero or less leaves it in
 * place.
 */
using System;
using UnityEngine;

[Serializable]
public class DelayedDestroyer : MonoBehaviour
{
	public float delay;

	public void Start()
	{
		if (!(delay <= 0)) {
			Invoke("DeleteSelf", delay);
		}
	}

	public void DeleteSelf()
	{
		if (gameObject != null) {
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
