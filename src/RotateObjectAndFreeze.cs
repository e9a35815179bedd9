using UnityEngine;

public class RotateObjectAndFreeze : MonoBehaviour {
	
	void Update () {
		// A little each frame, so a freeze visibly stops it.
		transform.Rotate(0, 10, 0);
	}
}
