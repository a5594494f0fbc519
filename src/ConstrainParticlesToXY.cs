/*
 * Each frame, zeroes the z velocity of every particle from the attached legacy ParticleEmitter, so
 * particles keep moving only in the XY plane.
 */
using UnityEngine;

public class ConstrainParticlesToXY : MonoBehaviour {

	protected ParticleEmitter emitter;
	// Use this for initialization
	void Start () {
		emitter = GetComponent<ParticleEmitter>();
	}
	
	void Update () {
		Particle[]  particles = emitter.particles;
		for (int i = 0; i < particles.Length; i++)
	    {
	        particles[i].velocity = new Vector3(
	        particles[i].velocity.x,
	        particles[i].velocity.y,
	        0);
	    }
	    emitter.particles = particles;
	}
}
