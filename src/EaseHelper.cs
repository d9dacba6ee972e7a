/*
 * Ease-in-out over 0 to 1, mirrored at the midpoint; EaseInOut(0.25, 2) = 0.5 * 0.5^2 = 0.125.
 */
using System;
using UnityEngine;

[Serializable]
public class EaseHelper : MonoBehaviour
{
	public static float EaseInOut(float input, int strength)
	{
		input *= 2;
		return input >= 1 ? 1 - 0.5f * Mathf.Pow(1 - (input - 1), strength) : 0.5f * Mathf.Pow(input, strength);
	}
}
