/*
 * Captures a ParticleEmitter's emit flag and allocates velocity and angular velocity arrays with
 * one zeroed slot per current particle.
 */
using UnityEngine;

public class FreezerParticleEmitter {
	public bool emit;
	public Vector3[] particleVelocity;
	public float[] particleAngularVelocity;
	
	public FreezerParticleEmitter(ParticleEmitter particleEmitter) {
		emit = particleEmitter.emit;
		particleVelocity = new Vector3[particleEmitter.particles.Length];
		particleAngularVelocity = new float[particleEmitter.particles.Length];
	}
}
