/*
 * Provides helpers for a tutorial scene: they start per-character animation coroutines, place
 * sprites at a percentage of the projection width, show or hide sprites and restart star
 * particles. HideAll resets the scene by hiding sprites, closing the door, stopping the particles
 * and cancelling every coroutine and pending invoke on this component.
 */
using UnityEngine;

public partial class TutorialAnimation : MonoBehaviour
{
	public PackedSprite pacman;
	public PackedSprite [] pellets;
	public PackedSprite powerPellet;
	public PackedSprite ghost;
	public PackedSprite door;
	public PackedSprite friendOrdinary;
	public PackedSprite friendGhost;
	public ParticleSystem[] psStars;
	public PackedSprite fruitOrange;
	public PackedSprite fruitBanana;

    protected void PlayAnim_Pacman_Eat()
	{
		PlayAnim_Pacman_Eat(true);
	}

	/// <summary>
	/// Picks the pellet whose index equals pacman's current frame index and passes that index as
	/// the slot, so pellets needs an entry for every frame pacman can show. The munch sound is
	/// played through the gameplay state.
	/// </summary>
	protected void PlayAnim_Pacman_Eat(bool needEatSound)
	{
		if(needEatSound)
		{
			StateMachine.instance.GetState<StateGamePlay>().PlayMunch();
		}

		StartCoroutine(PlayAnim_Pacman_Eat(pacman, pellets[PackedSprite.GetCurrentFrameIndex(pacman)],
			PackedSprite.GetCurrentFrameIndex(pacman), 0.2f));
	}

	protected void PlayAnim_FriendGhost_Eat()
	{
		// Always eats the power pellet, whatever frame friendGhost is showing.
		StartCoroutine(PlayAnim_Pacman_Eat(friendGhost, powerPellet,
			PackedSprite.GetCurrentFrameIndex(friendGhost)));
	}

	protected void PlayAnim_FriendOrdinary_Eat()
	{
		StartCoroutine(PlayAnim_Pacman_Eat(friendOrdinary, pellets[PackedSprite.GetCurrentFrameIndex(friendOrdinary)],
			PackedSprite.GetCurrentFrameIndex(friendOrdinary)));
	}

	protected void PlayAnim_Ghost_Sleep()
	{
		StartCoroutine(_PlayAnim_Ghost_Sleep(ghost, 0.0f, 127.65f, 2));
	}

	protected void PlayAnim_Ghost_WakeUp(float time)
	{
		StartCoroutine(_PlayAnim_Ghost_WakeUp(ghost, 0.0f, 150.0f, 1.2f, 4, time));
	}

	protected void PlayAnim_Ghost_Die()
	{
		StartCoroutine(_PlayAnim_Ghost_Die(ghost, 0.0f, 150.0f, 200.0f, 6.0f, 7));
	}

	protected void PlayAnim_Ghost_Scared()
	{
		StartCoroutine(_PlayAnim_Ghost_Scared(ghost, 0.0f, 8, 0.2f));
	}

	protected void PlayAnim_ExitDoor()
	{
		StartCoroutine(_PlayAnim_ExitDoor(door, 0.0f, Vector3.zero, new Vector3(0.0f, 0.0f, -180.0f), 0.5f, 3));
	}

	protected void OpenDoor()
	{
		// Keeps the door's y; opening moves it from 53.2 to 54.8 percent of the width and changes
		// its z from 0.65 to -3.
		door.SetPosition(_CalcX(54.8f), door.y, -3.0f);
	}

	protected void CloseDoor()
	{
		door.SetPosition(_CalcX(53.2f), door.y, 0.65f);
	}

	protected void Show(PackedSprite s, float xPercent)
	{
		s.renderer.enabled = true;
		s.SetPosition(_CalcX(xPercent), s.y, s.z);
	}

	protected void Show(PackedSprite s, float xPercent, int row)
	{
		s.renderer.enabled = true;
		s.SetPosition(_CalcX(xPercent), s.y, s.z);
		s.Play(row, false, null);
	}

	protected void Show(PackedSprite s, float xPercent, float a)
	{
		s.renderer.enabled = true;
		s.SetPosition(_CalcX(xPercent), s.y, s.z);
		// Sets all four channels to a*255, so an a below 1 both darkens and fades the sprite; a =
		// 0.5 gives 127 in each channel. Keep a within 0 to 1 for the byte cast.
		s.SetColor(new Color32((byte)(a * 255.0f), (byte)(a * 255.0f), (byte)(a * 255.0f), (byte)(a * 255.0f)));
	}

	protected void Show(PackedSprite s, float xPercent, float a, int row)
	{
		s.renderer.enabled = true;
		s.SetPosition(_CalcX(xPercent), s.y, s.z);
		s.SetColor(new Color32((byte)(a * 255.0f), (byte)(a * 255.0f), (byte)(a * 255.0f), (byte)(a * 255.0f)));
		s.Play(row, false, null);
	}

	protected void Hide(PackedSprite s)
	{
		s.renderer.enabled = false;
	}

	protected void HideAll()
	{
		Hide(pacman);
		Hide(ghost);
		Hide(fruitOrange);
		Hide(fruitBanana);
		CloseDoor();

		foreach(PackedSprite p in pellets)
		{
			Hide(p);
		}
		
		Hide(powerPellet);
		
		// stop particles
		foreach(ParticleSystem p in psStars)
		{
			p.Clear();
			p.enableEmission = false;
			p.renderer.enabled = false;
		}

		// Stops the coroutines started by the PlayAnim methods, along with any pending Invoke
		// calls on this component.
		StopAllCoroutines();
		CancelInvoke();
	}

	protected void PlayParticle(ParticleSystem ps, float xPercent)
	{
		Vector3 pos = ps.transform.position;
		pos.x = _CalcX(xPercent);
		ps.transform.position = pos;

		ps.startColor = Color.white;
		// Clearing the particles and switching emission off before turning it back on restarts the
		// effect with no particles, at the new x.
		ps.Clear();
		ps.enableEmission = false;
		ps.transform.localScale = 2.0f * new Vector3(1.0f, 1.0f, 1.0f);

		ps.enableEmission = true;
		ps.renderer.enabled = true;
	}

	protected void OnTutorialPlayed()
	{
	}

	/// <summary>
	/// The x position at xPercent of the screen's width.
	/// </summary>
	protected float _CalcX(float xPercent)
	{
		// For example, with a width of 800, an xPercent of 50 gives 400 and 127.65 gives 1021.2;
		// any value over 100 lands beyond the width.
		return Projection.WIDTH * xPercent / 100.0f;
	}

	protected System.Collections.IEnumerator PlayAnim_Pacman_Eat(PackedSprite eater, PackedSprite food, int slot, float delay = 0.0f)
	{
		yield break;
	}

	protected System.Collections.IEnumerator _PlayAnim_Ghost_Sleep(PackedSprite s, float delay, float xPercent, int row)
	{
		yield break;
	}

	protected System.Collections.IEnumerator _PlayAnim_Ghost_WakeUp(PackedSprite s, float delay, float xPercent, float duration, int row, float time)
	{
		yield break;
	}

	protected System.Collections.IEnumerator _PlayAnim_Ghost_Die(PackedSprite s, float delay, float fromPercent, float toPercent, float duration, int row)
	{
		yield break;
	}

	protected System.Collections.IEnumerator _PlayAnim_Ghost_Scared(PackedSprite s, float delay, int row, float duration)
	{
		yield break;
	}

	protected System.Collections.IEnumerator _PlayAnim_ExitDoor(PackedSprite s, float delay, Vector3 fromRotation, Vector3 toRotation, float duration, int row)
	{
		yield break;
	}
}
