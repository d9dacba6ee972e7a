/*
 * Moves a projectile forward until it has travelled lifeDistance or enters a trigger not tagged
 * Oversized. Either case starts SelfDestruct.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Projectile : MonoBehaviour
{

		public float speed = 5f;
		public float lifeDistance = 50f;
		private float distanceMoved;
		public GameObject mainBlob;
		public GameObject explosionParent;
		private bool isActive = true;
	
		public void Start()
		{
		
		}
	
		public void FixedUpdate()
		{

				if (isActive) {
						float step = speed * Time.deltaTime;
						transform.position += step * transform.forward;
			
						distanceMoved += step;
			
						if (distanceMoved > lifeDistance) {
								// SelfDestruct clears isActive, so this branch cannot start it
								// twice.
								StartCoroutine(SelfDestruct());	
						}
				}
		}
	
		public IEnumerator SelfDestruct()
		{

				isActive = false;
				speed = 0;
		
				// Disabling the collider stops further triggers from restarting the coroutine.
				this.collider.enabled = false;
		
		
				Component[] emitters = this.GetComponentsInChildren(typeof(ParticleSystem));
		
				foreach (ParticleSystem emitter in emitters) {
						emitter.enableEmission = false;
				}
		
				if (explosionParent != null) {
						Component[] exploders = explosionParent.GetComponentsInChildren(typeof(ParticleSystem));
						// This runs after the loop that disables every emitter under this object,
						// so an emitter found by both loops ends up playing.
						foreach (ParticleSystem exploder in exploders) {
								exploder.enableEmission = true;
								exploder.Play();
						}
				}

				if (mainBlob != null) {
						mainBlob.SetActive(false);
				}
		
		
				// The 3-second wait lets the explosion play out before the object is removed.
				yield return new WaitForSeconds(3);
				Destroy(this.gameObject);
		}
	
		public void OnTriggerEnter(Collider collider)
		{

				if (collider.tag != "Oversized") {
						CancelInvoke();
						StartCoroutine(SelfDestruct());
				}
			

		}
	
	
}
