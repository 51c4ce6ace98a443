/*
 * Painter is a character whose sprites follow the paint colour it holds. Red sprites are shown
 * only while that colour is Red.
 */
using UnityEngine;
using System.Collections.Generic;

public class Painter : Character {
	public enum ePaintColor{ None = 0, Red = 1, Blue = 2, Green = 3, MAX = 4 };

	public List<PackedSprite> sprites;
	ePaintColor _color;

	public ePaintColor CurrentColor {
		set {
			_color = value;
			foreach( PackedSprite ps in sprites ) { 
				// Every red sprite is hidden first. So any colour other than Red, including None,
				// Blue and Green, leaves them all hidden.
				if( ps.color == eSpriteColor.Red ) { ps.gameObject.SetActive( false ); }
			} // end foreach

			switch( value ) 
			{ 
				case ePaintColor.Red:
				{ 
					foreach( PackedSprite ps in sprites ) 
					{ 
						if( ps.color == eSpriteColor.Red ) { ps.gameObject.SetActive(true);}
					} // end foreach
					break;
				}
				case ePaintColor.Blue:
				{ 
					
					break;
				}
				case ePaintColor.Green:
				{
					
					break;
				}
			} // end switch()
		} // end set
	} // end CurrentColor

	public void InitPainter()
	{
		// The character's own Init runs before the red sprites are hidden.
		base.Init();
		foreach( PackedSprite ps in sprites ) 
		{ 
			if( ps.color == eSpriteColor.Red ) { ps.gameObject.SetActive( false ); }
		} // end foreach
	} // end InitPainter()
};
