/*
 * Applies the material chosen by materialIndex to this renderer once at start.
 */
using UnityEngine;

public class BackgroundColourCycle : MonoBehaviour 
{
    public Material[] materials;
    public int materialIndex;

    void Start()
    {
        renderer.material = materials[materialIndex];
    }
}
