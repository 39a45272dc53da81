/*
 * Shows a brief sparkle: EmitTheParticles switches the particle emitter on and plays its sound,
 * then an Invoke switches emission off again 0.2 seconds later.
 */
using UnityEngine;

public class EmitShineParticles : Singleton<EmitShineParticles> {

    private static EmitShineParticles instance;    

    public static new EmitShineParticles Instance
    {
        get
        {
            if (instance == null)
            {
                // Falls back to a scene search when read before Start has stored this object.
                instance = GameObject.FindObjectOfType<EmitShineParticles>();
            }
            return instance;
        }
        set
        {
            instance = value;
        }
    }

    void Start ()
    {
        instance = this;
	}

    public void EmitTheParticles()
    {
        GetComponent<ParticleEmitter>().emit = true;
        GetComponent<AudioSource>().Play();
        Invoke("StopEmittingParticles", 0.2f);
    }

    void StopEmittingParticles()
    {
        GetComponent<ParticleEmitter>().emit = false;
    }
}
