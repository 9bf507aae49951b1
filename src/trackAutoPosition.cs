/*
 * Removes this object's Rigidbody and Collider about one second after it hits something tagged
 * Terrain.
 */
using UnityEngine;

[System.Serializable]
public class trackAutoPosition : MonoBehaviour
{
    private float hitTime;
    private float hitTimeout = 1;
    
    private bool freezeTrack;
    
 	
	// Update is called once per frame
	public virtual void  Update (){
        if(freezeTrack){
       		// For example, a hit at 5.0 s removes them on the first frame after 6.0 s.
       		if(Time.time > hitTime + hitTimeout){
                Destroy(transform.rigidbody);
                Destroy(transform.collider);
            }
        }	
		
	}
	
    public virtual void  OnCollisionEnter ( Collision other  ){
        // A later terrain hit resets hitTime.
        if(other.gameObject.tag == "Terrain") {
            hitTime = Time.time;
            freezeTrack = true;
        }
    }
}
