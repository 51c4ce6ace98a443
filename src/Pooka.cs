/*
 * Pooka is a character holding lit and unlit sprite lists, a lighting flag and three flash
 * durations, from 1 down to 0.15.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pooka : Character {
	public List<PackedSprite> light;
	public List<PackedSprite> no_light;
	bool isLighting = false;

	// durations
	public const float flashTime1 = 1.0f;
	public const float flashTime2 = 0.3f;
	public const float flashTime3 = 0.15f;

	void SetActiveSprite( int state )
	{
	} // end SetActiveSprite()
	
	public void InitPooka()
	{
	} // end InitPooka()
};
