/*
 * A camera component hooked into OnPostRender, which Unity calls after its camera renders; the
 * static average fields are shared by every instance.
 */
using UnityEngine;

public class FPSCounter : MonoBehaviour
{
	public float refreshRate = 5.0f;
	static int avgCount = 0;
	static float avgSum = 0;
	public static float averageFPS = 0;
	static bool isCountingAvg = false;
	float elapsedTime = 0;
	int count = 0;
	float fps;
	
	
	void OnPostRender ()
    {
	}
	
	public static void StartAverageFPS ()
    {
    }
	public static void EndAverageFPS ()
    {
	}
}
