/*
 * When the player enters the trigger, startEvent1 turns on sun shafts, strong bloom and the glow
 * lights, freezes the player, and takes the camera rig away from MasterCamera and MCScroll.
 * LateUpdate then runs a timeline measured from event1Time against a 7 s timeout. The camera
 * drifts toward the player while looking at Aelita, Aelita starts walking at one third of the
 * timeout, and the look target slides to the player at two thirds. After the timeout the effects
 * fade out, and once glowLight1 reaches zero the rig and player are restored and the component
 * destroys itself.
 */
using UnityEngine;


[System.Serializable]
public class flashSunShafts : MonoBehaviour
{
    private GameObject mcCamera;
    private GameObject camera1;  // the actual camera
    private GameObject rotationObject;
    private GameObject scroller;
    
    
    private GameObject glowLight1;
    private GameObject glowLight2;
    private GameObject player;
    private GameObject aelita;
    public Transform cameraWaypoint;
    private float slewSpeed = 1;
    /// <summary>
    /// Sets every threshold in LateUpdate: Aelita walks after 7/3 ≈ 2.33 s, the look shifts after
    /// 7/1.5 ≈ 4.67 s, and the fade starts after 7 s.
    /// </summary>
    private float event1Timeout = 7f;
    private float event1Time;    
    private bool event1Active;
    private bool event1Enabled = true;
    /// <summary>
    /// Stage 0 is before Aelita walks, 1 is while she walks before the look shift, and 2 is once
    /// the look target has been captured. The pan around Aelita runs only while stage is below 2.
    /// </summary>
    private int stage;
    /// <summary>
    /// A moving point that starts at Aelita's position and is pulled toward the player each frame.
    /// </summary>
    private Vector3 lookTarget;
    public AutoWayPoint newWayPoint; 
   
    
    
    
   
    public void Start()
    {
        mcCamera = GameObject.Find("/MasterCameraRig");
        camera1 = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller/MC.Camera");
        rotationObject = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint");
        scroller = GameObject.Find("/MasterCameraRig/MC.LocationAdjustment/MC.StraferPoint/MC.RotationPoint/MC.Scroller");
        
        glowLight1 = GameObject.Find("/GlowLight1");
        glowLight2 = GameObject.Find("/GlowLight2");
        player = GameObject.Find("/Player");
        aelita = GameObject.Find("/Aelita");
    }

    public void LateUpdate()
    {
        if(event1Active)
        {   
            // pan around Aelita
            
            if(Time.time < event1Time+event1Timeout & stage < 2)
            {
                mcCamera.transform.LookAt(aelita.transform.position);
                // The lerp factor grows with elapsed time as (elapsed/16) × deltaTime. At 3.2 s
                // and 60 fps that is 0.2/60, so each frame covers about 0.33% of the gap to the
                // player.
                mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, player.transform.position, ((Time.time-event1Time)/16) * Time.deltaTime);
            }
            
             // start walking to wayPoint
            
            if( Time.time > event1Time + event1Timeout/3 & stage == 0)
            {
                
                // Points the static AI.curWayPoint at newWayPoint before clearing stopped and
                // starting Walk on Aelita. Moving stage to 1 keeps this block from running again.
                AI.curWayPoint = (AutoWayPoint)newWayPoint.gameObject.GetComponent("AutoWayPoint");
                (aelita.GetComponent("AI") as AI).stopped = false;
                (aelita.GetComponent("AI") as AI).StartCoroutine((aelita.GetComponent("AI") as AI).Walk());
                
                stage = 1;
            }
            
            // shift look position to Aelita and then position of player
            
            if(Time.time > event1Time + event1Timeout/1.5f){
                
                // Aelita's position is captured only on the first frame past two thirds of the
                // timeout. From then on stage is 2, so only this block moves the camera.
                if(stage == 1){
                    lookTarget = aelita.transform.position;
                    stage = 2;
                    
                }
                    
                
                mcCamera.transform.LookAt(lookTarget);
                // With slewSpeed 1, both the look target and the camera cover deltaTime of their
                // gap to the player each frame, about 1.7% at 60 fps. This block keeps running
                // during the fade below.
                lookTarget = Vector3.Lerp(lookTarget, player.transform.position, Time.deltaTime * slewSpeed);
                mcCamera.transform.position = Vector3.Lerp(mcCamera.transform.position, player.transform.position, Time.deltaTime * slewSpeed);
                
            }
            
            if(Time.time > event1Time+ event1Timeout){
                
                
                    
                // glowLight1 starts at 0.3 and loses 1 per second, so the fade lasts about 0.3 s.
                // Bloom falls from 5 to about 4.7 in that time before being set to 1.5.
                if( (glowLight1.GetComponent("Light") as Light).intensity > 0){
                    (camera1.GetComponent("SunShafts") as SunShafts).sunShaftIntensity -= Time.deltaTime;
                    (camera1.GetComponent("BloomAndLensFlares") as BloomAndLensFlares).bloomIntensity -= Time.deltaTime;
                    (glowLight1.GetComponent("Light") as Light).intensity -= Time.deltaTime;
                    (glowLight2.GetComponent("Light") as Light).intensity -= Time.deltaTime;
                   
                }else{
                    (camera1.GetComponent("SunShafts") as SunShafts).sunShaftIntensity = 0;
                    (camera1.GetComponent("SunShafts") as SunShafts).enabled = false;
                    (camera1.GetComponent("BloomAndLensFlares") as BloomAndLensFlares).bloomIntensity = 1.5f;
                    (glowLight1.GetComponent("Light") as Light).intensity = 0;
                    (glowLight2.GetComponent("Light") as Light).intensity = 0;
                    (glowLight2.GetComponent("flickerLight") as flickerLight).lightActive = false;
                    
                    (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = false;
                    (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).moveDirection = player.transform.TransformDirection(Vector3.forward);
                    
                    // The rig is put at the player with its pitch and roll cleared, keeping only
                    // its current yaw, so the follow camera resumes facing the way the pan ended.
                    mcCamera.transform.position = player.transform.position;  
                    mcCamera.transform.localEulerAngles = new Vector3(0, mcCamera.transform.localEulerAngles.y, 0);
                    
            
                    // startEvent1 set the scroller's local z to -8; here it goes back to -5, with
                    // MasterCamera's preferredDistance at 8.
                    Vector3 restoredPosition = scroller.transform.localPosition;
                    restoredPosition.z = -5;
                    scroller.transform.localPosition = restoredPosition;
                    
                    (mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = true;
                    (mcCamera.GetComponent("MasterCamera") as MasterCamera).hRotation = 0;
                    (mcCamera.GetComponent("MasterCamera") as MasterCamera).vRotation = rotationObject.transform.eulerAngles.x;
                    (mcCamera.GetComponent("MasterCamera") as MasterCamera).preferredDistance = 8;
                    (mcCamera.GetComponent("MCScroll") as MCScroll).enabled = true;
                                       
                    FadeInOrOut.FadeAndLoadLevel(true, new Color(1,1,1,0.2f), 0.5f, 0);
                    
                    event1Active = false;
                    // Destroys only this component, so LateUpdate and OnTriggerEnter stop running
                    // along with it.
                    Destroy(this);
                }
            } 
            
            
            
        }
    }
    
    
    
    
    /// <summary>
    /// Sets event1Time, which every threshold in LateUpdate is measured from.
    /// </summary>
    public virtual void startEvent1 ()
    {
        event1Active = true;
        event1Time = Time.time;
        event1Enabled = false;
        
        (camera1.GetComponent("SunShafts") as SunShafts).enabled = true;
        
        (camera1.GetComponent("BloomAndLensFlares") as BloomAndLensFlares).bloomIntensity = 5;
        
        (glowLight1.GetComponent("Light") as Light).intensity = 0.3f;
        
        (glowLight2.GetComponent("flickerLight") as flickerLight).lightActive = true;
        
        (player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
        player.animation.Play("Standing");
        // BootDust is looked up by name anywhere in the scene.
        GameObject.Find("BootDust").particleEmitter.emit = false;
        
        (mcCamera.GetComponent("MasterCamera") as MasterCamera).enabled = false;
        (mcCamera.GetComponent("MCScroll") as MCScroll).enabled = false;
        
        
        
        
        
        // The camera starts at cameraWaypoint, and LateUpdate drifts it toward the player from
        // there.
        mcCamera.transform.position = cameraWaypoint.transform.position;  
        
        
        
        rotationObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
        
        // A local z of -8 holds the camera back from the rig during the pan.
        Vector3 scrollerPosition = scroller.transform.localPosition;
        scrollerPosition.z = -8;
        scroller.transform.localPosition = scrollerPosition;
        
        
        
        
        // Plays the AudioSource on this trigger object, which must carry one.
        audio.Play();
    }
    
    
    
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && event1Enabled == true)
        {
           startEvent1();
        }
    }
}
