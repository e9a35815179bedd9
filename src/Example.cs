/*
 * Registers RotateObjectAndFreeze for freezing, exempts redBall and this object, and toggles the
 * freeze when Space is released.
 */
using UnityEngine;

public class Example : MonoBehaviour {
    public GameObject redBall;
	
	void Start () {
		Freezer.AddBehaviour(typeof(RotateObjectAndFreeze));
		Freezer.AddIgnore(redBall);
		Freezer.AddIgnore(gameObject);
 	}
	
	void Update () {
		if(Input.GetKeyUp(KeyCode.Space)) {
			Freezer.Frozen = !Freezer.Frozen;
		}
	}
}
