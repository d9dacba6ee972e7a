using UnityEngine;

public class FpsDisplay : MonoBehaviour
{
    public GameObject FpsGuiObject;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKey(KeyCode.LeftShift) && Input.GetKeyDown(KeyCode.F))
        {
            // Left Shift held while F is pressed toggles the display object.
            FpsGuiObject.SetActive(!FpsGuiObject.active);
        }
	}
}
