/*
 * Makes a mesh shimmer by bobbing each vertex up and down around its starting position.
 */
using UnityEngine;
using System;

[Serializable]
public class MeshWobble : MonoBehaviour
{

		public Mesh mesh;
		public Vector3[] vertices;
		public Vector3[] initialVertices;
		public float[] verticeOffets;
		private float moveAmount;
	
		public MeshWobble()
		{
		
				moveAmount = 0.05f;
		
		}
	
		public void Start()
		{
		
				mesh = ((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh;
		
				initialVertices = mesh.vertices;
		
				vertices = mesh.vertices;
		
		
				verticeOffets = new float[vertices.Length];
		
				for (int i = 0; i < initialVertices.Length; i++) {
						// Each vertex gets a random phase in [0, 3.14), so neighbours move out of
						// step; the 0.05 amplitude keeps the bob within 0.05 units.
						verticeOffets[i] = UnityEngine.Random.Range(0f, 3.14f);	
				}
		
		}
	
		public void Update()
		{
		
				for (int i = 0; i < initialVertices.Length; i++) {
						vertices[i] = initialVertices[i] + moveAmount * Vector3.up * Mathf.Sin(Time.time + verticeOffets[i]);
				}
		
				mesh.vertices = vertices;

						
		}


}
