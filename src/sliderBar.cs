/*
 * Turns mouse drags along the bar into a value from 0 to 1, moves the slider knob to match, and
 * sends handleSlide with that value to the other components on the object. Those components can
 * also call setPosition to place the knob from a saved value.
 */
using UnityEngine;

public class sliderBar : MonoBehaviour
{
    public GameObject sliderReference;
    public GameObject menuCam;
    float leftLimit;
    float rightLimit;
    float fullLength;

    /// <summary>
    /// This runs in Awake so the limits exist before the volume sliders call setPosition from
    /// Start.
    /// </summary>
    public void Awake()
    {
        // The track spans 4.25 units either side of the centre, scaled by x; at x 0 with scale 2,
        // it runs from -8.5 to 8.5.
        leftLimit = transform.position.x - 4.25f * transform.localScale.x;
        rightLimit = transform.position.x + 4.25f * transform.localScale.x;
        fullLength = rightLimit - leftLimit;
    }

    public void Update()
    {
    }


    public void OnMouseDrag()
    {
        // Projects the mouse through menuCam, passing the bar's z as the depth.
        float xPos = menuCam.camera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, transform.position.z)).x;
        float normalisedPosition = (xPos - leftLimit) / fullLength;
        // Drags past either end stop at 0 or 1.
        normalisedPosition = Mathf.Clamp01(normalisedPosition);
        setPosition(normalisedPosition);
        SendMessage("handleSlide", normalisedPosition);
    }

    public void setPosition(float normalisedPosition)
    {
        // On the -8.5 to 8.5 track, 0.5 puts the knob at x 0.
        float xPos = leftLimit + (normalisedPosition * fullLength);
        sliderReference.transform.position = new Vector3(xPos, sliderReference.transform.position.y, sliderReference.transform.position.z);
    }
}
