/*
 * Runs a scripted sequence of changes on the root-level object named Aelita, either when Start
 * runs with goOnLoad set or when a collider named Player first enters this trigger. Each inspector
 * flag picks one step of takeAction, and the steps run in the order written: stop, relocate,
 * reparent, set the shared waypoint, set flags, start walking or running, then rotate.
 * event1Enabled works as a one-shot latch that reactivate re-arms.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CustomAction : MonoBehaviour
{
    private GameObject aelita;
    
    public bool relocateAelita;
    public Transform destination;
    
    public bool makeChild;
    public Transform parentObj;
    
    public bool unParent;

    public bool stopWalking;
    public bool startWalking = true;
    
    public bool isJogging;
    
    public bool isFlying;
    
    public bool startRunning;
    
    public Transform newWayPoint;
    
    public bool crouching;
    
    public bool tightroping;
    
    public bool rotateAelita;
    public float rotationDirection;
    
    public float delayBeforeStart;
    
    public bool goOnLoad;
    
    [HideInInspector]
    public bool event1Enabled = true;
      
       
    public virtual void  Start (){
        // The leading slash matches only a root-level object, and takeAction uses aelita without a
        // null check.
        aelita = GameObject.Find("/Aelita");

        if(goOnLoad) StartCoroutine(takeAction());
    }
    
    public virtual void  Update (){
    }
    
    public virtual void  OnTriggerEnter ( Collider other  ){
        // Only an object named exactly Player counts, and only while the latch is set.
        if(other.gameObject.name == "Player" && event1Enabled == true){
            StartCoroutine(takeAction ());
            event1Enabled = false;
        }
    }
    
    public virtual IEnumerator  takeAction (){
       // Waiting one frame first means that even a delayBeforeStart of zero acts on the next frame
       // rather than inside the trigger call.
       yield return null;
       yield return new WaitForSeconds(delayBeforeStart);
        
       	if(stopWalking){
			(aelita.GetComponent("AI") as AI).stopped = true;
	    	(aelita.GetComponent("AI") as AI).Stand();
		}
        
        if(relocateAelita){
            // Relocation waits a further 0.1 s after the start delay, so it lands after any stop
            // request above.
            yield return new WaitForSeconds(0.1f);
            aelita.transform.position = destination.transform.position;
        }
        
        if(makeChild && parentObj) aelita.transform.parent = parentObj;
		// This runs after the makeChild step, so when both flags are set the object ends up with
		// no parent.
		if(unParent) aelita.transform.parent = null;
        
        // curWayPoint is assigned through the type name, so it is a static field shared by every
        // user of that type.
        if(newWayPoint) AI.curWayPoint = newWayPoint.gameObject.GetComponent("AutoWayPoint") as AutoWayPoint;
        
        // Both tightroping and crouching are written on every run, so an action with the box
        // cleared resets them to false.
        if(tightroping) (aelita.GetComponent("AI") as AI).tightroping = true;
        else (aelita.GetComponent("AI") as AI).tightroping = false;
        
        if(crouching) (aelita.GetComponent("AI") as AI).crouching = true;
        else (aelita.GetComponent("AI") as AI).crouching = false;
        
        if(startWalking){

			// isJogging is only ever set to true here and never cleared.
			if(isJogging) (aelita.GetComponent("AI") as AI).isJogging = true;
		
            if(isFlying) {
                (aelita.GetComponent("AI") as AI).isFlying = true;
                // These lookups expect children named flyingLight and flyingParticles under
                // Aelita.
                aelita.transform.Find("flyingLight").light.enabled = true;
                aelita.transform.Find("flyingLight").audio.Play();
                Transform flyingParticles = aelita.transform.Find("flyingParticles");
                (flyingParticles.GetComponent("ParticleEmitter") as ParticleEmitter).emit = true;
            }
            
            (aelita.GetComponent("AI") as AI).stopped = false;
            (aelita.GetComponent("AI") as AI).StartCoroutine((aelita.GetComponent("AI") as AI).Walk());
        }
        
        // If startWalking is also set, Walk and Run are both started, Walk first.
        if(startRunning){
            (aelita.GetComponent("AI") as AI).stopped = false;
            (aelita.GetComponent("AI") as AI).StartCoroutine((aelita.GetComponent("AI") as AI).Run());
        }
        
        // rotationDirection sets the yaw in degrees, and pitch and roll are forced to 0.
        if(rotateAelita) aelita.transform.eulerAngles = new Vector3(0, rotationDirection, 0);
    }

    public virtual void reactivate (){
        event1Enabled = true;
    }
}
