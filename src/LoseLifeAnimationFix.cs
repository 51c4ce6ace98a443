/*
 * Each frame sets every broken-heart material's alpha to a. While isFade is true, a rises at 2 per
 * second, so it goes from 0 to 1 in half a second.
 */
using UnityEngine;

public class LoseLifeAnimationFix : MonoBehaviour 
{
	public MeshRenderer[]		brokenHearts;
	
	private bool				isFade = false;
	private float				a = 0;
	
	void 
	Update () 
	{
		if(isFade == true)
		{
			a += Time.deltaTime * 2;
			if(a >= 1)
				a = 1;
		}
		
		foreach (MeshRenderer heart in brokenHearts) 
		{
			Color col = heart.material.color;
			col.a = a;
			heart.material.color = col;
		}
	}
}
