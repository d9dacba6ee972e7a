/*
 * Scrolls the main texture at a steady rate, measured from its offset at start.
 */
using UnityEngine;
using System;

[Serializable]
public class TextureSlide : MonoBehaviour
{
		public Vector2 scrollSpeed;
		Vector2 initialOffset;
	
		public TextureSlide()
		{
		}
	
		public void Start()
		{
				initialOffset = this.renderer.material.GetTextureOffset("_MainTex");
		}
	
		public void Update()
		{
				// With scrollSpeed (0.1, 0), at 5 seconds the offset has moved 0.5.
				Vector2 newOffset = Time.time * scrollSpeed;
				this.renderer.material.SetTextureOffset("_MainTex", initialOffset + newOffset);
		}
	
		public void Main()
		{
		}
	
}
