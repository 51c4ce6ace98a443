/*
 * A component whose only member is Unity's Start hook, run once before its first frame.
 */
using UnityEngine;

public class DestroyOnSlowDevice : MonoBehaviour {

    void Start()
    {
    }
}
