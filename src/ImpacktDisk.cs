/*
 * On each Hit, spawns two spark sprites that follow the disk, spin in one random shared direction
 * and fade out over about 0.2 s before being destroyed.
 */
using UnityEngine;
using System.Collections;

public class ImpacktDisk : LevelElement 
{

	public GameObject hitSprite;
	
	public GameObject hitFlashSprite;

	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Impackt);
	}

	public void Hit()
	{
		StartCoroutine(_Hit());
	}

	private IEnumerator _Hit() 
	{
		GameObject spark1 = (GameObject)Instantiate(hitSprite);
		GameObject spark2 = (GameObject)Instantiate(hitFlashSprite);
		
		// Reading renderer.material gives each spark's first child its own material copy, so
		// fading one spark leaves the prefab's material unchanged.
		Material spark1Material = spark1.transform.GetChild(0).renderer.material;
		Material spark2Material = spark2.transform.GetChild(0).renderer.material;
		
		float t = 0;
		// Random.Range with integer arguments excludes the upper bound, so sparkDir is -1 or 1.
		int sparkDir = Random.Range(0, 2) * 2 - 1;
		while (t < 1) 
		{
			t += 5 * Time.deltaTime;
			
			Color color1 = spark1Material.color;
			color1.a = 1 - t;
			spark1Material.color = color1;
			
			Color color2 = spark2Material.color;
			color2.a = 1 - t;
			spark2Material.color = color2;

			// The sparks follow the disk's position.
			spark1.transform.position = transform.position;

			// Spark one spins at 720° per second and spark two at 360° per second, both in the
			// same direction.
			spark1.transform.localRotation = Quaternion.Euler(
				spark1.transform.localRotation.eulerAngles.x,
				spark1.transform.localRotation.eulerAngles.y,
				spark1.transform.localRotation.eulerAngles.z + sparkDir * 360 * 2 * Time.deltaTime);
			
			spark2.transform.position = transform.position;

			spark2.transform.localRotation = Quaternion.Euler(
				spark2.transform.localRotation.eulerAngles.x,
				spark2.transform.localRotation.eulerAngles.y,
				spark2.transform.localRotation.eulerAngles.z + sparkDir * 180 * 2 * Time.deltaTime);

			
			yield return null;
		}
		
		Destroy(spark1);
		Destroy(spark2);
	}
}
