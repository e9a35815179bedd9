// Does the engine's part for the example scene: builds it in code, calls Start once, then calls
// Update on every enabled MonoBehaviour for each line read from standard input.
using System.Reflection;
using UnityEngine;

public static class Program {
	public static void Main() {
		GameObject ball = new GameObject("ball");
		ball.AddComponent<RotateObjectAndFreeze>();
		GameObject cube = new GameObject("cube");
		cube.AddComponent<RotateObjectAndFreeze>();
		Rigidbody body = cube.AddComponent<Rigidbody>();
		body.velocity = new Vector3(1, 0, 0);
		ParticleEmitter emitter = cube.AddComponent<ParticleEmitter>();
		emitter.particles = new Particle[] {
			new Particle { velocity = new Vector3(0, 1, 0), angularVelocity = 5 },
			new Particle { velocity = new Vector3(0, 2, 0), angularVelocity = 10 }
		};
		new GameObject("example").AddComponent<Example>().redBall = ball;
		
		Send("Start");
		string line;
		while((line = System.Console.ReadLine()) != null) {
			KeyCode key;
			System.Enum.TryParse(line.Trim(), true, out key);
			Input.keyUp = key;
			Send("Update");
			System.Console.WriteLine("frozen " + Freezer.Frozen + " | " + ball.name + " " + ball.transform.eulerAngles.y + " | " + cube.name + " " + cube.transform.eulerAngles.y + " | kinematic " + body.isKinematic + " velocity " + body.velocity + " | emit " + emitter.emit);
		}
	}
	
	// Calls the named message on every enabled MonoBehaviour that has it; a disabled one gets none.
	public static void Send(string message) {
		foreach(MonoBehaviour behaviour in GameObject.FindObjectsOfType(typeof(MonoBehaviour))) {
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(behaviour.enabled && method != null) method.Invoke(behaviour, null);
		}
	}
}
