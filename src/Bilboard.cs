/*
 * Each frame points the object's up axis opposite the main camera's forward direction.
 */
using UnityEngine;

public class Bilboard : MonoBehaviour 
{
	public void Start()
    {
	}

    public void Update()
    {
        transform.up = -Camera.main.transform.forward;
    }
}
