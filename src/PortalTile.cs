/*
 * Picks a random material at start and reports where a teleport through this portal lands.
 */
using System;
using UnityEngine;

[Serializable]
public class PortalTile : MonoBehaviour
{
	public Material[] materials;
	public Material[] performanceMaterials;
	public GameObject partnerPortal;
	private float maxColourVariance = 0.05f;

	public void Start()
	{
		renderer.material = materials[UnityEngine.Random.Range(0, materials.Length)];
	}

	public void Update()
	{
	}

	public Vector3 GetTargetPosition()
	{
		// One unit above the partner; a partner at (4, 0, 2) gives (4, 1, 2).
		return partnerPortal.transform.position + new Vector3(0, 1, 0);
	}
}
