/*
 * Fires a projectile prefab on a fixed interval and plays a randomly chosen shot sound. Start
 * schedules Shoot every shotFrequency seconds after a first wait of 0.5 + shotDelay and loads the
 * clips from the Sound/HydrantShot resources folder.
 */
using System;
using UnityEngine;

[Serializable]
public class FireHydrant : MonoBehaviour
{
	public GameObject animationModel;
	public GameObject projectileSpawnPoint;
	public GameObject projectilePrefab;
	public float shotFrequency = 1;
	public float shotDelay = 0.5f;
	private AudioClip[] shootSounds;

	public void Start()
	{
		InvokeRepeating("Shoot", 0.5f + shotDelay, shotFrequency);
		// A negative start time holds back the Hydrant animation by shotDelay, in step with the
		// first shot waiting shotDelay longer.
		animationModel.animation["Hydrant"].time = -shotDelay;
		object[] loadedSounds = Resources.LoadAll("Sound/HydrantShot", typeof(AudioClip));
		shootSounds = new AudioClip[loadedSounds.Length];

		for (int i = 0; i < loadedSounds.Length; i++)
		{
			shootSounds[i] = loadedSounds[i] as AudioClip;
		}
	}

	public void Shoot()
	{
		GameObject projectile = (GameObject)UnityEngine.Object.Instantiate(projectilePrefab);
		// The projectile ignores the hydrant's own collider, so the two never collide.
		Physics.IgnoreCollision(projectile.collider, this.collider);
		projectile.transform.position = projectileSpawnPoint.transform.position;
		projectile.transform.forward = projectileSpawnPoint.transform.forward;
		AudioClip clip = this.audio.clip;
		// Redraws until the clip differs from the one just played, so consecutive shots never
		// repeat a sound.
		while (this.audio.clip == clip)
		{
			this.audio.clip = shootSounds[UnityEngine.Random.Range(0, shootSounds.Length)];
		}

		this.audio.Play();
	}
}
