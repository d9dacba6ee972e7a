/*
 * Assigns each ice tile a random material at start; integer Random.Range excludes the upper bound,
 * so every index is valid.
 */
using System;
using UnityEngine;

[Serializable]
public class IceTile : MonoBehaviour
{
	public Material[] materials;
	public Material[] performanceMaterials;
	private float maxColourVariance = 0.05f;

	public void Start()
	{
		renderer.material = materials[UnityEngine.Random.Range(0, materials.Length)];
	}

	public void Update()
	{
	}
}
