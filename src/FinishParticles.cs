/*
 * Groups all ParticleSystems on this object and its children so they play or stop together.
 */
using UnityEngine;

public class FinishParticles : MonoBehaviour 
{
    private ParticleSystem[] particles;

    public bool isPlaying
    {
        // Reports only the first system, which GetComponentsInChildren returns from this object
        // before its children.
        get { return particles[0].isPlaying;}
    }
    void Awake()
    {
        particles = GetComponentsInChildren<ParticleSystem>();
    }

	public void Stop () 
    {
	    foreach(ParticleSystem ps in particles)
        {
            ps.Stop();
            // Clear after Stop also removes particles already emitted.
            ps.Clear();
        }
	}

    public void Play()
    {
        foreach (ParticleSystem ps in particles)
        {
            ps.Play();
        }
    }
}
