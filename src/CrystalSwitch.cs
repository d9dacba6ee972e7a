/*
 * Toggles a bridge between solid and faded states when something enters the switch's trigger.
 * Start caches the bridge's renderers and colliders and the switch's own crystal renderers and
 * particle systems, takes the first bridge renderer's colour as the crystal colour, and puts
 * everything in the inactive look. OnTriggerEnter flips switchActive, and HandleToggle sets the
 * target alpha and brightness and switches colliders and emission on or off at once. FixedUpdate
 * then eases the visuals toward those targets each physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class CrystalSwitch : MonoBehaviour
{
	public float rotationSpeed = 45f;
	public GameObject bridgeReference;
	private bool switchActive;
	private Component[] bridgeRenderers;
	private Component[] crystalRenderers;
	private Component[] crystalEmitters = new Component[0];
	private Color crystalColour;
	private Component[] colliders = new Component[0];
	private float targetAlpha = 1;
	private float targetColour = 1;
	private float inactiveAlpha = 0.35f;
	private float inactiveColour = 0.5f;
	/// <summary>
	/// Fraction of the remaining gap closed per physics step; an alpha going from 0.35 to 1 rises
	/// by 0.15 * 0.65 = 0.0975 in the first step.
	/// </summary>
	private float smoothSpeed = 0.15f;

	public void Start()
	{
		// Without a bridge the object deactivates; HandleToggle below still runs, iterating the
		// empty arrays the collider and emitter fields start with.
		if (bridgeReference == null) {
			Debug.LogWarning("Switch bridgeReference is null, deactivating.");
			gameObject.SetActive(false);
		} else {
			bridgeRenderers = bridgeReference.GetComponentsInChildren(typeof(Renderer));
			crystalRenderers = GetComponentsInChildren(typeof(Renderer));
			crystalEmitters = GetComponentsInChildren(typeof(ParticleSystem));
			// The bridge needs at least one renderer, and the first one's colour tints the
			// crystal, its specular highlight and the particles.
			crystalColour = (bridgeRenderers[0] as Renderer).material.color;
			(crystalRenderers[0] as Renderer).material.SetColor("_SpecColor", crystalColour * 0.5f);
			colliders = bridgeReference.GetComponentsInChildren(typeof(Collider));
			foreach (Renderer renderer in bridgeRenderers)
			{
				Color colour = renderer.material.color;
				colour.a = inactiveAlpha;
				renderer.material.color = colour;
			}

			foreach (Renderer renderer in crystalRenderers)
			{
				renderer.material.color = inactiveColour * crystalColour;
			}

			foreach (ParticleSystem system in crystalEmitters)
			{
				system.enableEmission = false;
				system.startColor = crystalColour;
			}
		}

		// Applies the starting state, so with switchActive false the bridge colliders start
		// disabled and emission stays off.
		HandleToggle();
	}

	public void FixedUpdate()
	{
		foreach (Renderer renderer in bridgeRenderers)
		{
			Color colour = renderer.material.color;
			colour.a = renderer.material.color.a + smoothSpeed * (targetAlpha - renderer.material.color.a);
			renderer.material.color = colour;
		}

		foreach (Renderer renderer in crystalRenderers)
		{
			// Eases all four channels, alpha included, toward the crystal colour scaled by
			// targetColour (0.5 inactive, 1 active).
			renderer.material.color += smoothSpeed * (targetColour * crystalColour - renderer.material.color);
		}

		transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f, Space.World);
	}

	public void OnTriggerEnter(Collider collider)
	{
		switchActive = !switchActive;
		HandleToggle();
	}

	public void HandleToggle()
	{
		if (switchActive) {
			targetAlpha = 1;
			targetColour = 1;

			foreach (Collider collider in colliders)
			{
				collider.enabled = true;
			}

			foreach (ParticleSystem system in crystalEmitters)
			{
				system.enableEmission = true;
				system.Play();
			}
		} else {
			targetAlpha = inactiveAlpha;
			targetColour = inactiveColour;

			foreach (Collider collider in colliders)
			{
				collider.enabled = false;
			}

			foreach (ParticleSystem system in crystalEmitters)
			{
				system.enableEmission = false;
			}
		}
	}
}
