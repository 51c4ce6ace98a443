/*
 * A component reachable through a static instance field, with Init taking a Level and a Deinit
 * counterpart; it holds lists of wall objects and rotations plus timing fields.
 */
using UnityEngine;
using System.Collections.Generic;



public class ElectricWallEffect : MonoBehaviour {
	
	public static ElectricWallEffect instance;
	
	float radius;
	float waitTime;
	float animTime;
	float delay;
	List<GameObject> walls;
	List<Quaternion> rotations;
	float t;
	float time;
		
	
	void Awake ()
    {
    }
    public void Init(Level level)
    {
    }

    public void Deinit ()
    {
    }

    void SetupElectricCharges ()
    {
    }
}
