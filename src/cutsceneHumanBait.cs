/*
 * Runs a one-time cutscene when the player enters this trigger. The screen fades, the player is
 * frozen at a set spot, and the camera rig is taken away from its follow scripts and driven
 * through waypoints while Aelita loops a reaching animation. Afterwards the rig is handed back and
 * Aelita is sent off. The startCutscene coroutine owns the timeline and moves stage from 0 to 1 to
 * 2, while LateUpdate reads event1Active and stage every frame to move the camera for the current
 * stage. Start must run first, because both methods rely on the objects it looks up by scene path.
 */
using UnityEngine;


[System.Serializable]
public class cutsceneHumanBait : MonoBehaviour
{
    private GameObject player;
    private GameObject mcCamera;
    private GameObject camera1;  // the actual camera
    private GameObject rotationObject;
    private GameObject scroller;
    
    private GameObject locationAdjustment;
    /// <summary>
    /// The camera's near clip plane before the cutscene; the cutscene sets it to 0.1 and writes
    /// this value back when it ends.
    /// </summary>
    private float origNearClip;
    private Vector3 origLocationPoint;
    
    private GameObject aelita;
    public AudioClip targetMusic;
    public Transform cameraWaypoint;
    public Transform cameraWaypoint2;
    public Transform cameraWaypoint3;
    public Transform cameraWaypoint4;
    public Transform cameraWaypoint5;
    public Transform cameraWaypoint6;
    public Transform cameraWaypoint7;
    public Transform playerWaypoint;
    private float slewSpeed = 1;
    private float event1Time;    
    private bool event1Active;
    private bool event1Enabled = true;
    /// <summary>
    /// Read only by LateUpdate and written only by startCutscene. In stage 0 the camera slides
    /// between waypoints, in stage 1 it narrows its view toward cameraWaypoint5, and in stage 2 it
    /// looks at cameraWaypoint7.
    /// </summary>
    private float stage;
    private bool endingNow;
    private Transform lookTarget;
    public Transform newWayPoint; 
    public Transform AelitaLocationOverlook;
    public bool goAtStart;
   
    
    
    
   
    public void Start()
    {
        player = GameObject.Find("/Player");
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
        scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
                                                                                                                       
        aelita = GameObject.Find("/Aelita");
                                            
        // Found by bare name rather than the full rig path used above, so this matches any object
        // named MC.LocationAdjustment.
        locationAdjustment = GameObject.Find("MC.LocationAdjustment");
        
        
        // Points the static AI.curWayPoint at the AutoWayPoint on newWayPoint when the scene
        // starts, so newWayPoint must be assigned in the inspector.
        AI.curWayPoint = (AutoWayPoint)newWayPoint.gameObject.GetComponent("AutoWayPoint");  
        
        
        // With goAtStart set, Aelita is put at the overlook immediately, standing and yawed to 284
        // degrees, which is the same pose the cutscene leaves her in.
        if(goAtStart){
            (aelita.GetComponent("AI") as AI).Stand();
            aelita.transform.position = AelitaLocationOverlook.transform.position;
            aelita.transform.rotation = Quaternion.Euler(0, 284, 0);
            
            }
        
        
    }
       
     /// <summary>
     /// Runs after every Update of the frame, and does nothing unless startCutscene has set
     /// event1Active.
     /// </summary>
     public void LateUpdate(){
            
            if(event1Active){
                
                if(stage == 0){
                    // Each frame cameraWaypoint itself is moved toward cameraWaypoint2 by 0.7 ×
                    // deltaTime of the remaining gap, so the slide eases out. At 60 fps that is
                    // about 1.2% per frame along a straight line, and the waypoint object stays
                    // moved after the cutscene.
                    cameraWaypoint.transform.position = Vector3.Lerp(cameraWaypoint.transform.position, cameraWaypoint2.transform.position, Time.deltaTime*0.7f); 
                    mcCamera.transform.position = cameraWaypoint.transform.position;
                    mcCamera.transform.LookAt(cameraWaypoint3.transform.position);
                    }
                    
                    
                if(stage == 1){
                    // Narrows the view by 5 degrees per second, so stage 1's 1.5 s takes off about
                    // 7.5 degrees; stage 2 sets it back to 60.
                    camera1.camera.fieldOfView -= 5 * Time.deltaTime;
                    mcCamera.transform.LookAt(cameraWaypoint5.transform.position);
                    }
                    
                 if(stage == 2){
                    mcCamera.transform.LookAt(cameraWaypoint7.transform.position);
                    }      
                        
                }
        }
    
    

    /// <summary>
    /// Only an object named exactly "Player" starts the cutscene. startCutscene clears
    /// event1Enabled before its first yield, so a second entry cannot start another run.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled == true)
        {
           StartCoroutine(startCutscene());
        }
    }
    
    
    
    
    
     
    public System.Collections.IEnumerator startCutscene ()
    {
        event1Enabled = false;
        // The 0.5 s wait below matches this call's 0.5 s duration, so the teleport and camera
        // changes happen only after it has played.
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        
        yield return new WaitForSeconds(0.5f);
                                  
            
        event1Active = true;
        event1Time = Time.time;  
          
        (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
        player.animation.Play("Standing");
        GameObject.Find("BootDust").particleEmitter.emit = false;
        player.transform.position =  playerWaypoint.transform.position;
        player.transform.rotation = Quaternion.Euler(0, 199, 0);
        
        
        // The rig's local height is forced to 0 for the cutscene, and its previous local position
        // is kept in origLocationPoint and written back at the end.
        origLocationPoint = locationAdjustment.transform.localPosition; 
        Vector3 adjustmentPosition = locationAdjustment.transform.localPosition;
        adjustmentPosition.y = 0;
        locationAdjustment.transform.localPosition = adjustmentPosition;
        origNearClip = camera1.camera.nearClipPlane;
        // Kept at 0.1 for the whole cutscene, then restored from origNearClip.
        camera1.camera.nearClipPlane = 0.1f;
        
        (mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
        (mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
                               
        // MasterCamera and MCScroll no longer control the rig, so this position holds, and during
        // stage 0 LateUpdate overwrites it every frame.
        mcCamera.transform.position = cameraWaypoint.transform.position;  
        
        
        
        // Zeroing the rotation point's local rotation and the scroller's local z removes the
        // follow camera's orbit and pull-back, so the rig's own position and LookAt set the view.
        rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        
        Vector3 scrollerPosition = scroller.transform.localPosition;
        scrollerPosition.z = 0;
        scroller.transform.localPosition = scrollerPosition;
        
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
        
        
                
        // targetMusic is optional and plays once at this trigger's position.
        if(targetMusic)
            AudioSource.PlayClipAtPoint(targetMusic, transform.position);
                             
                           
        
        // Loops at 0.85 speed for the whole cutscene; nothing here stops it.
        aelita.animation["AelitaReachingOut"].wrapMode = WrapMode.Loop;
        aelita.animation["AelitaReachingOut"].speed = 0.85f;
        aelita.animation.Play("AelitaReachingOut");
        
       
       
        
        // Timeline after the first fade: 5 s of stage 0, 1.5 s of stage 1, and 3 s of stage 2,
        // then a 0.5 s fade. That makes about 10.5 s from the trigger until control is restored.
        yield return new WaitForSeconds(5);
        stage = 1;
        
         // The camera jumps to cameraWaypoint4, and from now on LateUpdate only turns it toward
         // cameraWaypoint5.
         mcCamera.transform.position = cameraWaypoint4.transform.position;
         
        
        // Plays the AudioSource on this trigger object, which must carry one.
        audio.Play();
        
        yield return new WaitForSeconds(1.5f);
        
        stage = 2;
         
        // Undoes the zoom from stage 1.
        camera1.camera.fieldOfView = 60;
        
        mcCamera.transform.position = cameraWaypoint6.transform.position;  
        
                            
        
        yield return new  WaitForSeconds(3); 
        FadeInOrOut.FadeAndLoadLevel(false, Color.black, 0.5f, 0);
        
        yield return new WaitForSeconds(0.5f);
        
        (aelita.GetComponent("AI") as AI).StartCoroutine((aelita.GetComponent("AI") as AI).Run());
        // Cleared before the rig is handed back, so LateUpdate stops steering the camera.
        event1Active = false;
        // Removes any existing /FadeInOut object before the next fade call.
        if(GameObject.Find("/FadeInOut"))
        Destroy(GameObject.Find("/FadeInOut"));
        
        
           
            
        // Places the rig 1 unit above the player, facing the same 199 degree yaw the player was
        // given.
        mcCamera.transform.position = player.transform.position + new Vector3(0, 1, 0);
        mcCamera.transform.localEulerAngles = new Vector3(0, 199, 0);
        camera1.camera.fieldOfView = 60;
        camera1.camera.nearClipPlane= origNearClip;
        locationAdjustment.transform.localPosition = origLocationPoint;
        
         // The scroller's local z goes back to -5, and MasterCamera is re-enabled with
         // preferredDistance 8 and a pitch copied from the rotation point.
        Vector3 restoredPosition = scroller.transform.localPosition;
        restoredPosition.z = -5;
        scroller.transform.localPosition = restoredPosition;
        
        (mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
        (mcCamera.GetComponent("MasterCamera") as MasterCamera).hRotation = 0;
        (mcCamera.GetComponent("MasterCamera") as MasterCamera).vRotation = rotationObject.transform.eulerAngles.x;
        (mcCamera.GetComponent("MasterCamera") as MasterCamera).preferredDistance = 8;
        (mcCamera.GetComponent("MCScroll") as MCScroll).enabled = true;
        
        // Removing this trigger's collider means OnTriggerEnter can never fire again, on top of
        // event1Enabled being false.
        Destroy(this.collider);
        
        FadeInOrOut.FadeAndLoadLevel(true, Color.black, 1.5f, 0);
           
        // Waits 1.6 s, just longer than the 1.5 s fade, before unfreezing the player and setting
        // them moving forward.
        yield return new WaitForSeconds(1.6f);
    
        
        (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false;
        (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection(Vector3.forward);
        
         // A second fade call with translucent white (alpha 0.2) once the player has control
         // again.
         FadeInOrOut.FadeAndLoadLevel(true, new Color(1,1,1,0.2f), 0.5f, 0);
     
             
		               
		   // Five seconds after control returns, Aelita is stopped and put back at the overlook in
		   // the same pose goAtStart uses.
		   yield return new WaitForSeconds(5);
		          
		    
		    
		    
		    
		    
		    (aelita.GetComponent("AI") as AI).Stand();
            aelita.transform.position = AelitaLocationOverlook.transform.position;
            aelita.transform.rotation = Quaternion.Euler(0, 284, 0);
     
            
    }
}
