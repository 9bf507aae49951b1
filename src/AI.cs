using UnityEngine;
using System.Collections;

/// <summary>
/// Aelita's own behaviour (on /Aelita): she walks or runs to the static curWayPoint and gestures to
/// the player. Triggers and cutscenes direct her through these members.
/// </summary>
[System.Serializable]
public class AI : MonoBehaviour
{
    public static AutoWayPoint curWayPoint;
    // Set by a cutscene so she does not turn toward her waypoint while the player carries her.
    public static bool stopRotating;

    // Holds her where she is: a walk or run ends, and a new one does nothing while it is set.
    public bool stopped;
    public bool tightroping;
    public bool crouching;
    public bool isJogging;
    public bool isFlying;
    // Leaves her to the cutscene's own animation: no walk or run moves or animates her.
    public bool standPlain;

    private float walkSpeed = 1.5f;
    private float jogSpeed = 3;
    private float runSpeed = 5;
    private float slowSpeed = 0.8f;
    private float reachDistance = 0.5f;
    // Every walk, run and stand counts up, so the one in progress sees it is no longer current.
    private int moveCount;

    /// <summary>
    /// Ends a walk or run in progress and plays the standing animation.
    /// </summary>
    public virtual void Stand (){
        moveCount++;
        animation.CrossFade("Standing");
    }

    public virtual IEnumerator Walk (){
        return GoToWayPoint(false);
    }

    public virtual IEnumerator Run (){
        return GoToWayPoint(true);
    }

    /// <summary>
    /// Moves her toward curWayPoint each frame until she is there, stopped, disabled or a newer
    /// walk, run or stand takes over. Crouching, tightroping, jogging and flying are read each
    /// frame, so a zone can change her gait on the way.
    /// </summary>
    private IEnumerator GoToWayPoint ( bool running  ){
        int thisMove = ++moveCount;
        string playing = null;
        CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
        while(thisMove == moveCount && !stopped && !standPlain && enabled && curWayPoint){
            Vector3 offset = curWayPoint.transform.position - transform.position;
            // On foot she only closes the ground distance; flying she goes straight at the point.
            if(!isFlying) offset.y = 0;
            if(offset.magnitude < reachDistance){
                Stand();
                yield break;
            }

            float speed = walkSpeed;
            string gait = "WalkCycle1";
            if(running){ speed = runSpeed; gait = "RunCycle1"; }
            else if(isFlying) gait = "AelitaFlying";
            else if(tightroping){ speed = slowSpeed; gait = "AelitaTightrope"; }
            else if(crouching){ speed = slowSpeed; gait = "AelitaCrouchWalk"; }
            else if(isJogging){ speed = jogSpeed; gait = "JogCycle1"; }
            if(gait != playing){
                animation.CrossFade(gait);
                playing = gait;
            }

            if(!stopRotating || !inventory.carryAelita) transform.rotation = Quaternion.LookRotation(new Vector3(offset.x, 0, offset.z));
            if(isFlying) controller.Move(offset.normalized * speed * Time.deltaTime);
            else controller.SimpleMove(offset.normalized * speed);
            yield return null;
        }
    }

    public virtual IEnumerator TellPlayerDontFollow ( float seconds ,   string action  ){
        Stand();
        animation.CrossFade("AelitaDontFollow");
        yield return new WaitForSeconds(seconds);
        CarryOn(action);
    }

    // She stops, holds the player back for the given time, then walks on.
    public virtual IEnumerator TellPlayerWait ( float seconds  ){
        Stand();
        animation.CrossFade("AelitaWait");
        yield return new WaitForSeconds(seconds);
        CarryOn("Walk");
    }

    public virtual IEnumerator TellPlayerWaitBrief ( float seconds ,   string action  ){
        Stand();
        animation.CrossFade("AelitaWaitBrief");
        yield return new WaitForSeconds(seconds);
        CarryOn(action);
    }

    public virtual void TellPlayerCome (){
        animation.CrossFade("AelitaCome");
    }

    public virtual void TellPlayerComeBrief (){
        animation.CrossFade("AelitaComeBrief");
    }

    public virtual void TellPlayerComeSlowly (){
        animation.CrossFade("AelitaComeSlowly");
    }

    public virtual void TellPlayerGoRight (){
        animation.CrossFade("AelitaGoRight");
    }

    public virtual void TellPlayerGoLeft (){
        animation.CrossFade("AelitaGoLeft");
    }

    // Walk and Run are started as coroutines; any other name (Stand, a gesture) is called. An
    // empty name does nothing more.
    private void CarryOn ( string action  ){
        if(action == "Walk") StartCoroutine(Walk());
        else if(action == "Run") StartCoroutine(Run());
        else if(action != "") SendMessage(action);
    }
}
