/*
 * When the player enters the trigger, this component plays its sound, waits 4 s, then gives each
 * object tagged blastGroup1 a mass-5 Rigidbody, a push along negative z and a spin, one every 0.1
 * s. Five seconds after the last push the Rigidbodies are removed, leaving the pieces where
 * physics put them, and the component destroys itself.
 */
using UnityEngine;


[System.Serializable]
public class ringBlast : MonoBehaviour
{
    public bool eventActive;
    
        
    public void Start()
    {
        
    }
    
    
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && eventActive == false)
        {
            eventActive = true;
            StartCoroutine(blastWall());
        }
    } 
    
    public System.Collections.IEnumerator blastWall()
    {
        
        audio.Play();
        yield return new WaitForSeconds(4);
        
        GameObject[] blastObjects = GameObject.FindGameObjectsWithTag("blastGroup1");
        foreach(GameObject piece in blastObjects)
        {
            piece.AddComponent(typeof(Rigidbody));
            piece.rigidbody.mass = 5;
            piece.rigidbody.AddForce(0, 0, -4500);
            piece.rigidbody.AddTorque(1000, 500, -1000);
            yield return new WaitForSeconds(0.1f);
            
        }
        
        yield return new WaitForSeconds(5);
        
        foreach(GameObject piece in blastObjects)
        {
            Destroy((piece.GetComponent(typeof(Rigidbody)) as Rigidbody));
        }
        
        Destroy(this);
    }
}
