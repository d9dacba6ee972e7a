/*
 * Alternates which of two bridges is solid each time something enters the switch's trigger. Start
 * caches renderers and colliders for both bridges, takes each bridge's first renderer colour as
 * its crystal colour, and starts bridge one faded and bridge two solid. Every FixedUpdate rewrites
 * colliders and targets from switchActive, so only the solid bridge collides, then eases the
 * bridge alphas and cross-fades the main and small crystal colours. OnTriggerEnter only flips
 * switchActive.
 */
using System;
using UnityEngine;

[Serializable]
public class DualBridgeSwitch : MonoBehaviour
{
	public float rotationSpeed = 45f;
	public GameObject bridgeOne;
	public GameObject bridgeTwo;
	public GameObject mainCrystal;
	public GameObject smallCrystals;
	private bool switchActive;
	private Component[] bridgeOneRenderers;
	private Component[] bridgeTwoRenderers;
	private Renderer mainCrystalRenderer;
	private Component[] smallCrystalRenderers;
	private Color crystalColourOne;
	private Color crystalColourTwo;
	/// <summary>
	/// Set to 0 or 1 each physics step from switchActive, and used as the blend weight between the
	/// two crystal colours.
	/// </summary>
	private float colorOneAmount = 1;
	private Component[] collidersOne;
	private Component[] collidersTwo;
	private float targetAlpha = 1;
	private float inactiveAlpha = 0.25f;
	private float smoothSpeed = 0.15f;

	public void Start()
	{
		// Only the bridges are checked; smallCrystals and mainCrystal must also be assigned, and
		// each bridge and smallCrystals need at least one renderer.
		if (bridgeOne == null || bridgeTwo == null) {
			Debug.LogWarning("Switch is null, deactivating.");
			gameObject.SetActive(false);
		} else {
			bridgeOneRenderers = bridgeOne.GetComponentsInChildren(typeof(Renderer));
			bridgeTwoRenderers = bridgeTwo.GetComponentsInChildren(typeof(Renderer));
			smallCrystalRenderers = smallCrystals.GetComponentsInChildren(typeof(Renderer));
			mainCrystalRenderer = mainCrystal.GetComponentInChildren(typeof(Renderer)) as Renderer;
			crystalColourOne = (bridgeOneRenderers[0] as Renderer).material.color;
			crystalColourTwo = (bridgeTwoRenderers[0] as Renderer).material.color;
			(smallCrystalRenderers[0] as Renderer).material.SetColor("_SpecColor", crystalColourOne * 0.5f);
			mainCrystalRenderer.material.SetColor("_SpecColor", crystalColourOne * 0.5f);
			collidersOne = bridgeOne.GetComponentsInChildren(typeof(Collider));
			collidersTwo = bridgeTwo.GetComponentsInChildren(typeof(Collider));
			foreach (Renderer renderer in bridgeOneRenderers)
			{
				Color colour = renderer.material.color;
				// Mirrors bridge two: with targetAlpha 1 and inactiveAlpha 0.25, bridge one starts
				// at 1.25 - 1 = 0.25, matching its faded target while switchActive is false.
				colour.a = (1 + inactiveAlpha) - targetAlpha;
				renderer.material.color = colour;
			}

			foreach (Renderer renderer in bridgeTwoRenderers)
			{
				Color colour = renderer.material.color;
				colour.a = targetAlpha;
				renderer.material.color = colour;
			}

			foreach (Renderer renderer in smallCrystalRenderers)
			{
				renderer.material.color = crystalColourOne;
			}

			mainCrystalRenderer.material.color = crystalColourTwo;
		}
	}

	public void FixedUpdate()
	{
		// Colliders and targets are rewritten every physics step from the flag rather than once
		// per toggle.
		if (switchActive) {
			targetAlpha = 1;

			foreach (Collider collider in collidersOne)
			{
				collider.enabled = true;
			}

			foreach (Collider collider in collidersTwo)
			{
				collider.enabled = false;
			}

			colorOneAmount = 1;
		} else {
			targetAlpha = inactiveAlpha;

			foreach (Collider collider in collidersOne)
			{
				collider.enabled = false;
			}

			foreach (Collider collider in collidersTwo)
			{
				collider.enabled = true;
			}

			colorOneAmount = 0;
		}

		foreach (Renderer renderer in bridgeOneRenderers)
		{
			Color colour = renderer.material.color;
			colour.a = renderer.material.color.a + smoothSpeed * (targetAlpha - renderer.material.color.a);
			renderer.material.color = colour;
		}

		foreach (Renderer renderer in bridgeTwoRenderers)
		{
			Color colour = renderer.material.color;
			// Bridge two aims at the complement 1 + 0.25 - targetAlpha, so while one bridge heads
			// to 1 the other heads to 0.25.
			colour.a = renderer.material.color.a + smoothSpeed * ((1 + inactiveAlpha - targetAlpha) - renderer.material.color.a);
			renderer.material.color = colour;
		}

		foreach (Renderer renderer in smallCrystalRenderers)
		{
			// Small crystals move toward colour two when colorOneAmount is 1 and toward colour one
			// when it is 0; the main crystal's target below is the reverse.
			renderer.material.color += smoothSpeed * ((1 - colorOneAmount) * crystalColourOne + colorOneAmount * crystalColourTwo - renderer.material.color);
		}

		mainCrystalRenderer.material.color += smoothSpeed * (colorOneAmount * crystalColourOne + (1 - colorOneAmount) * crystalColourTwo - mainCrystalRenderer.material.color);
		// Inside FixedUpdate Time.deltaTime is the fixed step, so at 45 and a 0.02 s step the
		// switch turns 0.9 degrees per step around world Y.
		transform.Rotate(0f, rotationSpeed * Time.deltaTime, 0f, Space.World);
	}

	public void OnTriggerEnter(Collider collider)
	{
		switchActive = !switchActive;
	}
}
