/*
 * Pauses and resumes a scene. Freezing records every scene Rigidbody, every ParticleEmitter and
 * each instance of the registered MonoBehaviour types. It then makes the bodies kinematic, stops
 * the emitters and disables the behaviours, skipping objects in the ignore list. Unfreezing writes
 * the records back and drops them. The Frozen setter is the public entry point, and Freeze and
 * UnFreeze share the static arrays and the behaviour list. The ignore list is checked again inside
 * UnFreeze, so editing it while frozen changes what gets restored.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class Freezer
{
	static Rigidbody[] rigidbodies;
	static ParticleEmitter[] particleEmitters;
	static FreezerParticleEmitter[] freezerParticleEmitters;
	static FreezerRigidbody[] freezerRigidbodies;
	static List<FreezerMonoBehaviour> freezerBehaviours = new List<FreezerMonoBehaviour>();
	
	static bool frozen;
	public static bool Frozen {
		get { return frozen; }
		// Setting true while already frozen changes nothing; setting false gives the saved state
		// back once.
		set { if(value) Freeze(); else UnFreeze(); }
	}
	
	static bool freezeRigidbodies = true;
	public static bool FreezeRigidbodies {
		get { return freezeRigidbodies; }
		set { freezeRigidbodies = value; }
	}
	
	static bool freezeParticles = true;
	public static bool FreezeParticles {
		get { return freezeParticles; }
		set { freezeParticles = value; }
	}
	
	static List<Type> freezeBehaviours = new List<Type>();	
	public static void AddBehaviour(Type behaviour) {
		// Only MonoBehaviour subclasses are accepted, because Freeze casts FindObjectsOfType
		// results to MonoBehaviour[]; any other type is logged and not added.
		if (typeof(MonoBehaviour).IsAssignableFrom(behaviour)) {
			if(!freezeBehaviours.Contains(behaviour)) freezeBehaviours.Add(behaviour);
		} else {
			Debug.Log("Freezer.AddBehaviour(" + behaviour.Name + ") does not inherit from MonoBehaviour");
		}
	}
	
	public static void RemoveBehaviour(Type behaviour) {
		if(freezeBehaviours.Contains(behaviour)) freezeBehaviours.Remove(behaviour);
	}
	
	static List<GameObject> ignoreObjects = new List<GameObject>();
	public static void AddIgnore(GameObject gameObject) {
		if(!ignoreObjects.Contains(gameObject)) ignoreObjects.Add(gameObject);
	}
	
	public static void RemoveIgnore(GameObject gameObject) {
		if(ignoreObjects.Contains(gameObject)) ignoreObjects.Remove(gameObject);
	}
	
	public static void BulletTime(float percent) {
		frozen = false;
	}
	
	static void Freeze() {
		if(!frozen) {
			// Each freeze starts a new record list, which UnFreeze empties after restoring.
			freezerBehaviours = new List<FreezerMonoBehaviour>();
			frozen = true;
			if(FreezeRigidbodies) {
				rigidbodies = (Rigidbody[])GameObject.FindSceneObjectsOfType(typeof(Rigidbody));
				freezerRigidbodies = new FreezerRigidbody[rigidbodies.Length];
				for (int i = 0; i < rigidbodies.Length; i++) {
					freezerRigidbodies[i] = new FreezerRigidbody(rigidbodies[i]);
					// Ignored bodies are still recorded so that freezerRigidbodies[i] stays
					// aligned with rigidbodies[i]; only the others are made kinematic.
					if(!ignoreObjects.Contains(rigidbodies[i].gameObject)) {
						rigidbodies[i].isKinematic = true;
					}
				}
			}
			if(FreezeParticles) {
				particleEmitters = (ParticleEmitter[])GameObject.FindSceneObjectsOfType(typeof(ParticleEmitter));
				freezerParticleEmitters = new FreezerParticleEmitter[particleEmitters.Length];
				for (int i = 0; i < particleEmitters.Length; i++) {
					freezerParticleEmitters[i] = new FreezerParticleEmitter(particleEmitters[i]);
					if(!ignoreObjects.Contains(particleEmitters[i].gameObject)) {
						// Velocities are saved by particle index j, and UnFreeze writes them back
						// by the same index.
						for (int j = 0; j < particleEmitters[i].particles.Length; j++) {
							freezerParticleEmitters[i].particleAngularVelocity[j] = particleEmitters[i].particles[j].angularVelocity;
							freezerParticleEmitters[i].particleVelocity[j] = particleEmitters[i].particles[j].velocity;
						}
						particleEmitters[i].emit = false;
						particleEmitters[i].enabled = false;
					}
				}
			}
			if(freezeBehaviours.Count > 0) {
				foreach(Type behaviour in freezeBehaviours) {
					MonoBehaviour[] behaviourObjs = (MonoBehaviour[])GameObject.FindObjectsOfType(behaviour);
					for(int i=0; i<behaviourObjs.Length; i++) {
						FreezerMonoBehaviour freezerBehaviour = new FreezerMonoBehaviour();
						MonoBehaviour behaviourObj = behaviourObjs[i];
						freezerBehaviour.behaviour = behaviourObj;
						// The prior enabled state is kept for ignored objects too, so a behaviour
						// that was already disabled stays disabled after UnFreeze.
						freezerBehaviour.enabled = behaviourObj.enabled;
						freezerBehaviours.Add(freezerBehaviour);
						if(!ignoreObjects.Contains(behaviourObj.gameObject)) {
							behaviourObj.enabled = false;
						}
					}
				}
			}
		}
	}
	
	static void UnFreeze() {
		frozen = false;
		if(rigidbodies != null) {
			for (int i = 0; i < rigidbodies.Length; i++) {
				// Bodies destroyed while frozen test false and are skipped.
				if(rigidbodies[i]) {
					rigidbodies[i].isKinematic = freezerRigidbodies[i].isKinematic;
					// Velocity is restored only to non-ignored bodies that are still non-kinematic
					// after their saved isKinematic flag is put back.
					if(!ignoreObjects.Contains(freezerRigidbodies[i].rigidbody.gameObject) && !rigidbodies[i].isKinematic) {
						rigidbodies[i].velocity = freezerRigidbodies[i].velocity;
						rigidbodies[i].angularVelocity = freezerRigidbodies[i].angularVelocity;
					}
				}
			}
			// Nulling the array means a later UnFreeze with no Freeze in between leaves bodies
			// alone.
			rigidbodies = null;
		}
		if(particleEmitters != null) {
			for (int i = 0; i < particleEmitters.Length; i++) {
				if(particleEmitters[i] && !ignoreObjects.Contains(particleEmitters[i].gameObject)) {
					Particle[] particles = particleEmitters[i].particles;
					for (int j = 0; j < particles.Length; j++) {
						particles[j].angularVelocity = freezerParticleEmitters[i].particleAngularVelocity[j];
						particles[j].velocity = freezerParticleEmitters[i].particleVelocity[j];
					}
					// The edited array is assigned back to the emitter so the restored velocities
					// take effect.
					particleEmitters[i].particles = particles;
					particleEmitters[i].emit = freezerParticleEmitters[i].emit;
					particleEmitters[i].enabled = true;
				}
			}
			particleEmitters = null;
		}
		foreach(FreezerMonoBehaviour freezerBehaviour in freezerBehaviours) {
			// Skips records whose behaviour or GameObject was destroyed while frozen, and objects
			// now on the ignore list.
			if(freezerBehaviour != null && freezerBehaviour.behaviour != null && freezerBehaviour.behaviour.gameObject && !ignoreObjects.Contains(freezerBehaviour.behaviour.gameObject)) {
				freezerBehaviour.behaviour.enabled = freezerBehaviour.enabled;
			}
		}
		freezerBehaviours.Clear();
	}
}
