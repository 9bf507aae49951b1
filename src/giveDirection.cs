/*
 * On the first entry of a collider named Player, calls the inspector-ticked instructions on the
 * component named AI of the root-level Aelita, and can also set activate on a rootBlast component.
 * Several boxes can be ticked at once, and they fire in the order written. event1Enabled latches
 * the trigger until reactivate is called.
 */
using UnityEngine;

[System.Serializable]
public class giveDirection : MonoBehaviour
{
    private GameObject player;
    private GameObject aelita;
    
    public float waitTime = 1;
    
    public bool tellPlayerWait;
    
    public bool tellPlayerWaitBrief;
    
    public bool tellPlayerCome;
    
    public bool tellPlayerComeBrief;
    
    public bool tellPlayerComeSlowly;
    
    public bool tellPlayerGoRight;
    
    public bool tellPlayerGoLeft;
    
    public string nextAction;
    public Transform rootBlastToTrigger;
    
    [HideInInspector]
    public bool event1Enabled = true;
      
       
    public virtual void  Start (){
        player = GameObject.Find("/Player");
        aelita = GameObject.Find("/Aelita");
    }
    
    public virtual void  OnTriggerEnter ( Collider other  ){
        
        if(other.gameObject.name == "Player" && event1Enabled == true){
        
           	// The default is set only when nextAction is null, and the value is passed only to
           	// TellPlayerWaitBrief.
           	if(nextAction == null) nextAction = "TellPlayerCome";
        
            // The two wait variants are started as coroutines on the AI component rather than on
            // this one, and both receive waitTime.
            if(tellPlayerWait) (aelita.GetComponent("AI") as AI).StartCoroutine((aelita.GetComponent("AI") as AI).TellPlayerWait(waitTime));
            if(tellPlayerWaitBrief) (aelita.GetComponent("AI") as AI).StartCoroutine((aelita.GetComponent("AI") as AI).TellPlayerWaitBrief(waitTime, nextAction));

            if(tellPlayerCome) (aelita.GetComponent("AI") as AI).TellPlayerCome();
            if(tellPlayerComeBrief) (aelita.GetComponent("AI") as AI).TellPlayerComeBrief();
            if(tellPlayerComeSlowly) (aelita.GetComponent("AI") as AI).TellPlayerComeSlowly();
            
            if(tellPlayerGoRight) (aelita.GetComponent("AI") as AI).TellPlayerGoRight();
            if(tellPlayerGoLeft) (aelita.GetComponent("AI") as AI).TellPlayerGoLeft();
            
            // Setting activate is the only effect on rootBlastToTrigger; nothing else is called on
            // it here.
            if(rootBlastToTrigger) (rootBlastToTrigger.GetComponent("rootBlast") as rootBlast).activate = true;
                        
            // Cleared after all calls, so later entries do nothing until reactivate.
            event1Enabled = false;
        }
    }

    public virtual void reactivate (){
        event1Enabled = true;
    }
    
}
