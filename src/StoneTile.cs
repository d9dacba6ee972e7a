/*
 * Gives a tile a random material, and can disable and animate its parent or remove that parent.
 */
using UnityEngine;
using System;

[Serializable]
public class StoneTile : MonoBehaviour
{

	
	
		public Material[] materials;
		public Material[] performanceMaterials;
		private float torqueAmount;
	
		public StoneTile()
		{
		
				torqueAmount = 10f;
		
		}
	
		public void Start()
		{
		
				// Range with int bounds excludes the upper bound, so the index stays valid.
				renderer.material = materials[UnityEngine.Random.Range(0, materials.Length)];
		
		}
	
		public void Update()
		{
		}
	
		public void ExitTile()
		{

				// The collider is turned off before the animation plays.
				transform.parent.collider.enabled = false;
		
				animation.Play();
		
		
		}
	
		public void RemoveSelf()
		{

				Destroy(transform.parent.gameObject);
		
		}
	
		public void Main()
		{
		}
	
}
