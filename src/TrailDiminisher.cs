/*
 * Once ActivateDiminish is called, shortens the trail a little each frame and destroys the parent
 * when it is used up.
 */
using UnityEngine;
using System;

[Serializable]
public class TrailDiminisher : MonoBehaviour
{
		private bool diminishActive;
		private float diminishSpeed;
		private TrailRenderer trailRenderer;
		Color trailColor;
	
		public TrailDiminisher()
		{
		
				diminishSpeed = 1f;
		}
	
		public void Start()
		{
		
				trailRenderer = (TrailRenderer)GetComponent(typeof(TrailRenderer));
				trailColor = this.renderer.material.GetColor("_TintColor");		
		}
	
		public void Update()
		{

				if (diminishActive) {
						// Trail time drops by diminishSpeed per second; a 2-second trail at speed
						// 1 is destroyed after about 2 seconds.
						trailRenderer.time -= diminishSpeed * Time.deltaTime;
			
						if ( trailRenderer.time < 0) {
								Destroy(transform.parent.gameObject);
						}
					
				}
			

		}
	
		public void ActivateDiminish()
		{
				diminishActive = true;
		}
	
		public void Main()
		{
		}
	
}
