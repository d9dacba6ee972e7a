/*
 * Gives a puddle a material, tint and turn that come from its grid cell.
 */
using UnityEngine;
using System;

[Serializable]
public class Puddle : MonoBehaviour
{
	
	
		public Material[] materials;
		private float maxColourVariance;
	
		public Puddle()
		{
		
				maxColourVariance = 0.1f;
		
		}
	
		public void Start()
		{

		
				// Abs handles negative remainders: x 3.2, z -1.5 gives 3 - 4 = -1, and -1 % 3 =
				// -1, which becomes index 1.
				float materialIndex = Mathf.Abs(((Mathf.Floor(transform.position.x) + 2 * Mathf.Floor(transform.position.z)) % materials.Length));
				renderer.material = materials[(int)materialIndex];
		
		
		
				float offsetScale = UnityEngine.Random.Range(-maxColourVariance, maxColourVariance);
				// Shifts blue by up to ±0.1 and green by half of that.
				renderer.material.color = renderer.material.color + new Color(0f, 0.5f * offsetScale, offsetScale, 0f);
		
		
				transform.Rotate(new Vector3(0, (Mathf.Floor(this.transform.position.x) + 2 * Mathf.Floor(this.transform.position.z)) % 3 * 90, 0));
		
		}
	
		public void Update()
		{
		
		}
}
