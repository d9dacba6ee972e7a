/*
 * Gives each grass tile a random material, a small random tint and a rotation fixed by its grid
 * position.
 */
using System;
using UnityEngine;

[Serializable]
public class GrassTile : MonoBehaviour
{
	public Material[] materials;
	public Material[] performanceMaterials;
	private float maxColourVariance = 0.05f;

	public void Start()
	{
		renderer.material = materials[UnityEngine.Random.Range(0, materials.Length)];
		float colourMod = UnityEngine.Random.Range(-maxColourVariance, maxColourVariance);
		// Shifts red by half and blue by the full random offset of up to 0.05 either way, leaving
		// green and alpha unchanged.
		renderer.material.color = renderer.material.color + new Color(0.5f * colourMod, 0, colourMod, 0);
		// (floor x + 2 * floor z) % 4 picks the quarter turns; x 1, z 1 gives 3, so 270 degrees.
		transform.Rotate(new Vector3(0, ((Mathf.Floor(transform.position.x) + 2 * Mathf.Floor(transform.position.z)) % 4) * 90, 0));
	}

	public void Update()
	{
	}
}
