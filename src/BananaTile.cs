using UnityEngine;

public class BananaTile : MonoBehaviour {
	
	public Material[] materials;
	public Material[] performanceMaterials;
	
	//max ratio by which banana tiles differ from their set colour
	private float maxColourVariance = 0.05f;

	// Use this for initialization
	void Start () {
		//set random banana variety
		renderer.material = materials[Random.Range(0, materials.Length)];
		
		//set slightly random banana colour
		float colourMod = Random.Range(-maxColourVariance, maxColourVariance);
		// Red shifts half as much as blue: a colourMod of 0.04 adds 0.02 red and 0.04 blue, with
		// alpha unchanged.
		renderer.material.color = renderer.material.color + new Color(0.5f*colourMod, 0, colourMod, 0);
		
		//apply position-based rotation
		transform.Rotate(new Vector3(0, ((Mathf.Floor(transform.position.x) + 2*Mathf.Floor(transform.position.z))%4)*90f, 0));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
