/*
 * Wraps GameObject.Find so a missing name logs an error; the caller still receives null in that
 * case.
 */
using System;
using UnityEngine;

[Serializable]
public class Finder : MonoBehaviour
{
	public static GameObject Find(string objToFind)
	{
		GameObject result = GameObject.Find(objToFind);

		if (result == null) {
			Debug.LogError("No object named \"" + objToFind + "\" is in the scene!");
		}

		return result;
	}
}
