/*
 * Plays an assemble animation on the root-level object named rootGirl when a collider named Player
 * first enters this trigger, and optionally sets activate on a rootBlast component. Start sets the
 * clip speeds and wrap modes beforehand.
 */
using UnityEngine;

[System.Serializable]
public class rootGirlAnimate : MonoBehaviour
{
    private GameObject player;
    private GameObject rootGirl;
    
    public float waitTime;
    
    public bool rootsAssemble;
    
    public string nextAction;
    
    public Transform rootBlastToTrigger;
    
    [HideInInspector]
    public bool event1Enabled = true;
    
    public rootGirlAnimate() {
        waitTime = 1;
    }



    public virtual void  Start (){
        player = GameObject.Find("/Player");
        rootGirl = GameObject.Find("/rootGirl");
        
        // A speed of 1.5 makes the assemble clip finish in two thirds of its authored length.
        rootGirl.gameObject.animation["RootGirlAssemble"].speed = 1.5f;
        // Looping makes the clip repeat until something else stops it.
        rootGirl.gameObject.animation["RootGirlComeSlowly"].wrapMode = WrapMode.Loop;
    }
    
    public virtual void  OnTriggerEnter ( Collider other  ){
        
         if(other.gameObject.name == "Player" && event1Enabled == true){
        
           	// This default applies only when nextAction is null.
           	if(nextAction == null) nextAction = "RootGirlComeSlowly";
        
            if(rootsAssemble) rootGirl.gameObject.animation.Play("RootGirlAssemble");
            
            if(rootBlastToTrigger) (rootBlastToTrigger.GetComponent("rootBlast") as rootBlast).activate = true;
            
            event1Enabled = false;
        }
    }
    
    public virtual void reactivate (){
        event1Enabled = true;
    }
}
