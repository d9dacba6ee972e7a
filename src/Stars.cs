/*
 * Colours the first rank stars active and the rest inactive, capping rank at three.
 */
using UnityEngine;

public class Stars : MonoBehaviour 
{
	public GameObject[] stars;
	public Color activeColour;
	public Color inactiveColour;
	
	public void SetStars (int rank) 
	{
		if(rank>3)
			rank = 3;
		
		int i;
		for(i=0; i<rank;i++)
		{
			stars[i].renderer.material.color = activeColour;
		}
		// i carries on from rank.
		for(;i<stars.Length;i++)
		{
			stars[i].renderer.material.color = inactiveColour;
		}
	}
}
