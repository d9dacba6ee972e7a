/*
 * Moves the object back and forth along its forward axis around its start position on a sine wave.
 */
using UnityEngine;

public class BGisland : MonoBehaviour 
{
    Vector3 startPos;
    public float rangeY = 1;
    public float speedY = 1;
    public float offset = 0;

	public void Start () 
    {
        startPos = transform.position;    
	}
	
	public void Update () 
    {
        // offset shifts the phase and rangeY sets the amplitude.
        transform.position = startPos + (transform.forward*Mathf.Sin((offset+Time.time)*speedY)*rangeY);
	}
}
