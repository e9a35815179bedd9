/*
 * Checks the static Freezer from outside: Frozen true makes rigidbodies kinematic, stops emitters
 * and disables registered MonoBehaviour types, except on ignored objects or switched-off parts;
 * Frozen false writes back what was recorded. Tests flip Frozen and assert at once, without any
 * frame in between. The last test drives Example through Program.Send, the same message loop the
 * example host uses.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Registered with AddBehaviour, so its enabled instances are switched off by a freeze.
/// </summary>
public class Held : MonoBehaviour {
}

/// <summary>
/// Registered and then removed, so a freeze must leave it running.
/// </summary>
public class Spare : MonoBehaviour {
}

// Freezer's state is static, so each test starts unfrozen and checks only its own objects.
public class FreezerTests {
	/// <summary>
	/// Runs before each test; restores both part switches because one test turns them off.
	/// </summary>
	public FreezerTests() {
		Freezer.Frozen = false;
		Freezer.FreezeRigidbodies = true;
		Freezer.FreezeParticles = true;
	}
	
	[Fact]
	public void FreezeStopsTheSceneButNotIgnoredObjects() {
		GameObject moving = new GameObject("moving");
		Rigidbody body = moving.AddComponent<Rigidbody>();
		ParticleEmitter emitter = moving.AddComponent<ParticleEmitter>();
		Held held = moving.AddComponent<Held>();
		GameObject ignored = new GameObject("ignored");
		Rigidbody ignoredBody = ignored.AddComponent<Rigidbody>();
		ParticleEmitter ignoredEmitter = ignored.AddComponent<ParticleEmitter>();
		Held ignoredHeld = ignored.AddComponent<Held>();
		Freezer.AddBehaviour(typeof(Held));
		Freezer.AddIgnore(ignored);
		Freezer.Frozen = true;
		Assert.True(body.isKinematic);
		// ParticleEmitter has its own enabled field apart from Behaviour, and a freeze clears both
		// it and emit.
		Assert.False(emitter.emit || emitter.enabled);
		Assert.False(held.enabled);
		Assert.False(ignoredBody.isKinematic);
		Assert.True(ignoredEmitter.emit && ignoredEmitter.enabled);
		Assert.True(ignoredHeld.enabled);
		// A second freeze keeps the state saved by the first.
		Freezer.Frozen = true;
		// Had the second freeze recorded again, it would have saved isKinematic true and the body
		// would stay kinematic here.
		Freezer.Frozen = false;
		Assert.False(body.isKinematic);
	}
	
	[Fact]
	public void UnfreezeGivesBackTheSavedState() {
		GameObject moving = new GameObject("moving");
		Rigidbody body = moving.AddComponent<Rigidbody>();
		body.velocity = new Vector3(1, 2, 3);
		body.angularVelocity = new Vector3(4, 5, 6);
		// Destroyed while frozen, so unfreezing meets a dead component whose gameObject getter
		// throws.
		ParticleEmitter gone = moving.AddComponent<ParticleEmitter>();
		ParticleEmitter emitter = moving.AddComponent<ParticleEmitter>();
		emitter.particles = new Particle[] { new Particle { velocity = new Vector3(7, 8, 9), angularVelocity = 10 } };
		Held held = moving.AddComponent<Held>();
		Held wasOff = moving.AddComponent<Held>();
		// Off before the freeze and still off after it, so unfreezing restores each saved flag.
		wasOff.enabled = false;
		Freezer.AddBehaviour(typeof(Held));
		Freezer.Frozen = true;
		// Zeroing everything while frozen shows the unfreeze writes saved values back, such as
		// velocity (1, 2, 3).
		body.velocity = body.angularVelocity = new Vector3();
		emitter.particles = new Particle[1];
		UnityEngine.Object.Destroy(gone);
		Freezer.Frozen = false;
		Assert.Equal(new Vector3(1, 2, 3), body.velocity);
		Assert.Equal(new Vector3(4, 5, 6), body.angularVelocity);
		Assert.Equal(new Vector3(7, 8, 9), emitter.particles[0].velocity);
		Assert.Equal(10, emitter.particles[0].angularVelocity);
		Assert.True(emitter.emit && emitter.enabled);
		Assert.True(held.enabled);
		Assert.False(wasOff.enabled);
		// The saved state is given back once only.
		body.velocity = new Vector3();
		held.enabled = false;
		Freezer.Frozen = false;
		Assert.Equal(new Vector3(), body.velocity);
		Assert.False(held.enabled);
	}
	
	[Fact]
	public void RemovedAndNonBehaviourTypesAreNotFrozen() {
		Spare spare = new GameObject("spare").AddComponent<Spare>();
		Freezer.AddBehaviour(typeof(Spare));
		Freezer.RemoveBehaviour(typeof(Spare));
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		// The rejection message goes to Console.Out, so it is caught here and the real writer put
		// back before freezing.
		Console.SetOut(log);
		// Rigidbody is not a MonoBehaviour, so it is refused with that message, not an exception.
		Freezer.AddBehaviour(typeof(Rigidbody));
		Console.SetOut(output);
		Freezer.Frozen = true;
		Assert.True(spare.enabled);
		Assert.Contains("Freezer.AddBehaviour(Rigidbody) does not inherit from MonoBehaviour", log.ToString());
	}
	
	[Fact]
	public void RemovedIgnoreIsFrozenAgain() {
		GameObject thing = new GameObject("thing");
		Rigidbody body = thing.AddComponent<Rigidbody>();
		Freezer.AddIgnore(thing);
		Freezer.RemoveIgnore(thing);
		Freezer.Frozen = true;
		Assert.True(body.isKinematic);
	}
	
	[Fact]
	public void SwitchedOffPartsAreLeftAlone() {
		GameObject thing = new GameObject("thing");
		Rigidbody body = thing.AddComponent<Rigidbody>();
		ParticleEmitter emitter = thing.AddComponent<ParticleEmitter>();
		Freezer.FreezeRigidbodies = false;
		Freezer.FreezeParticles = false;
		Freezer.Frozen = true;
		Assert.False(body.isKinematic);
		Assert.True(emitter.emit && emitter.enabled);
	}
	
	[Fact]
	public void ExampleTogglesTheFreezeOnSpaceAndKeepsItsRedBallRunning() {
		GameObject ball = new GameObject("ball");
		RotateObjectAndFreeze ballTurn = ball.AddComponent<RotateObjectAndFreeze>();
		RotateObjectAndFreeze otherTurn = new GameObject("other").AddComponent<RotateObjectAndFreeze>();
		new GameObject("example").AddComponent<Example>().redBall = ball;
		Program.Send("Start");
		// Space is released for one frame only; keyUp goes back to None so the next Update does
		// not toggle again.
		Input.keyUp = KeyCode.Space;
		Program.Send("Update");
		Input.keyUp = KeyCode.None;
		float ballAngle = ballTurn.transform.eulerAngles.y;
		float otherAngle = otherTurn.transform.eulerAngles.y;
		// Send skips disabled behaviours, so the other object's angle holds while the ball keeps
		// turning.
		Program.Send("Update");
		Assert.True(Freezer.Frozen);
		Assert.NotEqual(ballAngle, ballTurn.transform.eulerAngles.y);
		Assert.Equal(otherAngle, otherTurn.transform.eulerAngles.y);
		Input.keyUp = KeyCode.Space;
		Program.Send("Update");
		Input.keyUp = KeyCode.None;
		Assert.False(Freezer.Frozen);
		Assert.True(otherTurn.enabled);
	}
}
