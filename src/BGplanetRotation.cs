/*
 * Bobs the object up and down around its starting height on a sine wave, and spins it about the
 * world z axis by rotationSpeed degrees per second.
 */
using UnityEngine;

public class BGplanetRotation : MonoBehaviour 
{
    //rotating:
    float rotationSpeed = 1;

    //bounce on y axi:
    float startY;
    public float rangeY = 1;
    public float speedY = 1;
    public float offset = 0;

	public void Start () 
    {
        startY = transform.position.y;
        // Applies a starting angle of Time.time times rotationSpeed degrees, so objects that start
        // later begin at a different angle.
        transform.Rotate(0, 0, Time.time * rotationSpeed, Space.World);
	}
	
	public void Update () 
    {
        //bounce on y axi
        float newY = startY + Mathf.Sin((offset + Time.time) * speedY) * rangeY;
        // Only y changes; x and z keep their current values.
        transform.position = new Vector3(transform.position.x, newY, transform.position.z);

        //rotate about z axi
        transform.Rotate(0, 0, Time.deltaTime * rotationSpeed, Space.World);
	}
}
