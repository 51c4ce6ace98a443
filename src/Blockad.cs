/*
 * A breakable wall that loses health from each hit while the simulation runs and destroys itself
 * once its health reaches zero.
 */
using UnityEngine;

public class Blockad : LevelElement 
{

	public ParticleSystem fx_wallhit;

	public float hp;


	public override void SetEditorMode()
	{
		gameObject.layer = LayerMask.NameToLayer(Layer.Blokklands);
	}
	
	public void Collide(float force)
	{
		// subtract e amount from health
		if (Master.simulationState == Master.SimulationState.Running)
		{
			if (fx_wallhit != null)
				fx_wallhit.Play();
			
			// The force is the hitting character's speed. For example, hp 10 hit at speed 4 leaves
			// 6, and the third such hit destroys the wall.
			hp -= force;
			if (hp <= 0)
			{
				DestroyBlockad();
			}
		}
	}

	private void DestroyBlockad()
	{
		if (MediaManager.Instance != null && MediaManager.Instance.enableSoundEffect)
		{
			audio.volume = 0.4f;
			audio.Play();
		}
		if (LevelEditor.Instance != null)
			LevelEditor.Instance.RemoveItemFromList(this);
		Destroy(gameObject);
	}
}
