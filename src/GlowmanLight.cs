/*
 * Holds a reference to a Character for other code to read.
 */
using UnityEngine;

public class GlowmanLight : MonoBehaviour 
{
	public Character glowman;
}
