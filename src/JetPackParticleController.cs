/*
 * Polls the LPThirdPersonController on the same object every frame and mirrors IsJumping onto all
 * child particle emitters and the audio source. litAmount ramps between 0 and 1 at 2 per second,
 * so a full change takes 0.5 s.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (AudioSource))]
[System.Serializable]
public class JetPackParticleController : MonoBehaviour
{
    private float litAmount = 0;
    
 	// Use this for initialization
	public virtual IEnumerator  Start (){
		LPThirdPersonController playerController = GetComponent(typeof(LPThirdPersonController)) as LPThirdPersonController;
		// With looping off, the sound ends on its own and is started again on a later frame while
		// jumping continues.
		audio.loop = false;
		audio.Stop();
        
        Component[] particles = GetComponentsInChildren(typeof(ParticleEmitter));
        Light childLight = GetComponentInChildren(typeof(Light)) as Light;
        
        for (int i = 0; i < particles.Length; i++) (particles[i] as ParticleEmitter).emit = false;
        
        while(true){
        	bool isFlying = playerController.IsJumping();
        	if(isFlying && !audio.isPlaying)
				audio.Play();
            
            for (int j = 0; j < particles.Length; j++) (particles[j] as ParticleEmitter).emit = isFlying;
            
            if(isFlying) litAmount = Mathf.Clamp01(litAmount + Time.deltaTime * 2);
            else litAmount = Mathf.Clamp01(litAmount - Time.deltaTime * 2);
			// Yielding null resumes the loop once per frame, which keeps the deltaTime ramp
			// frame-rate independent.
			yield return null;
        }
    }
}
