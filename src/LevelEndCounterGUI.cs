/*
 * Plays the counter_num_9 clip once each time a countdown crosses a whole number, judged from the
 * tenths digit of the time formatted to one decimal.
 */
using System;
using UnityEngine;

public class LevelEndCounterGUI : MonoBehaviour 
{
	public Animation		anim;
	public Transform		flare;
		
	private int				_lastTime;

	public void
	Init()
	{
		anim.Play();
	}
	
	/// <summary>
	/// Counting down 3.1, 3.0, 2.9: the digit 0 after 1 plays the clip, and the 9 that follows 0
	/// does not. If 3.0 is skipped (3.1 then 2.9), the 9 after 1 plays it instead. A formatted
	/// string with no '.' takes the else branch and replays the clip on every call.
	/// </summary>
	public void
	SetTime(float time)
	{
		string[] str_arr = String.Format("{0:F1}", time).Split('.');
		
		if (str_arr.Length > 1) 
		{
			int _newTime = Convert.ToInt32(str_arr[1]);
			if (_newTime == 9) 
			{
				if (_lastTime > 0)
				{
					anim.Rewind("counter_num_9");
					anim.Play("counter_num_9");
				}
			}
			
			if (_newTime == 0) 
			{
				if (_lastTime != 0)
				{
					anim.Rewind("counter_num_9");
					anim.Play("counter_num_9");
				}
				
			}
			_lastTime = _newTime;
		}
		else {
			anim.Rewind("counter_num_9");
			anim.Play("counter_num_9");
		}
	}
}
