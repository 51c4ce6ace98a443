/*
 * A collectible fruit. Init sets its curve from 1 unit up to a point 4 units further along x and 2
 * higher. EnableFruit waits for the lift, turns on the collider and watches for the pickup. A
 * Glowman, Pookaloo or Blokka character touching it receives EatFruitOrange or EatFruitBanana,
 * according to the fruit's type. That handler calls OnPickedUp, which plays the sinking animation
 * and marks the fruit as taken, so _EatFruit then stops the trail and plays the burst.
 */
using UnityEngine;
using System.Collections;
using P31RestKit;

public class Fruit : LevelElement 
{
	public bool isPickedUp;
	
	public ParticleSystem trail;
	public ParticleSystem explosion;

	public Animation flare;

	public FruitCurve fruitCurve;
	
	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Default);
	}
	
	public override void Init() 
	{
		base.Init();

		isPickedUp = false;

		
		Vector3 startPos = new Vector3(transform.position.x, 1, transform.position.z);
		Vector3 endPos = startPos + new Vector3(4, 2, 0);

		fruitCurve.SetFruitCurve(startPos, endPos);

	}

	public void EnableFruit()
	{
		// The collider turns on only after _WaitToLiftUp finishes, so the fruit cannot be eaten
		// before it has risen.
		StartCoroutine(_WaitToLiftUp(delegate() {
			collider.enabled = true;
			StartCoroutine(_EatFruit());
		}));
	}


	/// <summary>
	/// Waits until the fruit is eaten, then ends its trail and bursts.
	/// </summary>
	private IEnumerator _EatFruit()
	{
		while (!isPickedUp)
			yield return null;
		if (trail != null)
			trail.Stop();
		if (explosion != null)
			explosion.Play();
	}

	private void OnTriggerEnter(Collider col)
	{
		LevelElement le = col.GetComponent<LevelElement>();
		
		if (le != null)
		{
			OnCollision(le);
		}
	}
	
	private void OnCollision(LevelElement le)
	{
		switch (le.iid)
		{
			case (int)Master.CharacterType.Glowman:
			case (int)Master.CharacterType.Pookaloo:
			case (int)Master.CharacterType.Blokka:
				if (isPickedUp == true) break;

				if (le is Character)
				{
					Character c = (Character)le;
					switch (iid)
					{
						// SendMessage reaches the character's private handler by name, so that
						// handler must keep this exact name.
						case (int)Master.LevelElementType.OrangeFruit: c.SendMessage("EatFruitOrange", this); break;
						case (int)Master.LevelElementType.BananaFruit: c.SendMessage("EatFruitBanana", this); break;

					}
				}
				break;
		}
	}
	
	public void OnPickedUp()
	{
		animation.Play("islanddown");
		StopCoroutine("_WaitToLiftUp");
		isPickedUp = true;

		if (MediaManager.Instance != null)
			MediaManager.Instance.PlayFX("whoop");
	}

}
