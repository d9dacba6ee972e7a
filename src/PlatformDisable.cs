/*
 * Destroys its object during Awake when removal is enabled and targetPlatform is anything other
 * than DESKTOP.
 */
using System;
using UnityEngine;

[Serializable]
public class PlatformDisable : MonoBehaviour
{
	public bool enableRemoval = true;
	public PlatformType targetPlatform = PlatformType.DESKTOP;

	public void Awake()
	{
		if (enableRemoval && targetPlatform != PlatformType.DESKTOP) {
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
