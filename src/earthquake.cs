/*
 * Shakes the camera rig's location-adjustment node when the Player enters the trigger. startEvent1
 * waits startDelay, saves the node's rest position and sets event1Active. Update then jitters the
 * node around that position with shrinking amplitude until shakeDuration has passed, and snaps it
 * back. reactivate restores the starting amplitudes and re-arms the trigger.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class earthquake : MonoBehaviour {
    GameObject player;
    GameObject mcCamera;  
    public float shakeAmountX = .7f;
    public float shakeAmountY = .7f;
    public float shakeAmountZ = .7f;
    /// <summary>
    /// Starting amplitudes are copied in Start, because Update wears the public ones down.
    /// </summary>
    float origShakeX;
    float origShakeY;
    float origShakeZ;
    public float shakeDuration = 4;
    float event1Time = 0;
    bool event1Active = false;
    bool event1Enabled = true;
    
    Vector3 origLocation;
    GameObject locationAdjustment;
    
    public float startDelay = 0;
    
    public bool animateDust = true;
    public bool playAudio = true;
	// Use this for initialization
	void Start () {
        player = GameObject.Find("/Player");
        mcCamera = GameObject.Find("/MasterCameraRig");
        locationAdjustment = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment");
        origShakeX = shakeAmountX;
        origShakeY = shakeAmountY;
        origShakeZ = shakeAmountZ;
	}
	
	// Update is called once per frame
	void Update () {
		if (event1Active == true) {
			locationAdjustment.transform.localPosition = new Vector3(origLocation.x + Random.Range(-shakeAmountX, shakeAmountX), origLocation.y + Random.Range(-shakeAmountY, shakeAmountY), origLocation.z + Random.Range(-shakeAmountZ, shakeAmountZ));
			// Each frame keeps 1 - 1/(shakeDuration*20) of the amplitude. With shakeDuration 4
			// that is 0.9875 per frame, so the decay depends on the frame count, not on elapsed
			// time.
			shakeAmountX -= shakeAmountX / (shakeDuration * 20);
			shakeAmountY -= shakeAmountY / (shakeDuration * 20);
			shakeAmountZ -= shakeAmountZ / (shakeDuration * 20);
			if (Time.time > (event1Time + shakeDuration)) {
				locationAdjustment.transform.localPosition = origLocation;
				event1Active = false;
			}
		}	
	}
	
   public virtual  IEnumerator startEvent1 () {
        // Cleared before the delay, so re-entering the trigger during it starts no second run.
        event1Enabled = false;
   		yield return new WaitForSeconds(startDelay);
		event1Active = true;
        event1Time = Time.time;
        if (playAudio == true)
        audio.Play();
		origLocation = locationAdjustment.transform.localPosition;
		// Dust plays only if a child named rockSlideDust exists.
		if (animateDust == true && transform.Find("rockSlideDust"))
		transform.Find("rockSlideDust").particleEmitter.emit = true;
   	}

   void OnTriggerEnter (Collider other) {
        if (other.gameObject.name == "Player" && event1Enabled == true) {
        	StartCoroutine(startEvent1());
        	}
    }

   /// <summary>
   /// The amplitudes must be restored here; otherwise a second quake would start from the decayed
   /// values.
   /// </summary>
   public virtual  void reactivate () {
		event1Active = false;
        event1Time = 0;
        event1Enabled = true;
        shakeAmountX = origShakeX;
    	shakeAmountY = origShakeY;
    	shakeAmountZ = origShakeZ;
	}
}
