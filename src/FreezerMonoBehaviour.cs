/*
 * Holds a MonoBehaviour reference together with a separate enabled flag.
 */
using UnityEngine;

public class FreezerMonoBehaviour {
	public MonoBehaviour behaviour;
	public bool enabled;
}
