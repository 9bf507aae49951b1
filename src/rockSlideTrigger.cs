/*
 * When the player enters the trigger, two rocks each get a mass-10 Rigidbody and a shove 0.25 s
 * apart, and each starts a dust emitter. After 2 s both emitters stop. One second later each
 * rock's collider is replaced by a new BoxCollider, deathTrigger is destroyed, and the spawnpoint
 * and jpFuel colliders are switched on before the component removes itself.
 */
using UnityEngine;


[System.Serializable]
public class rockSlideTrigger : MonoBehaviour
{

    public bool eventActive;
    public GameObject quakeRock;
    public GameObject quakeRock2;
    public GameObject deathTrigger;
    public GameObject rockSlideDust1;
    public GameObject rockSlideDust2;
    
    public GameObject jpFuel;
    
    public GameObject spawnpoint;
    

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "Player" && eventActive == false)
        {
            // Set before the coroutine starts, so the slide runs only once.
            eventActive = true;
            StartCoroutine(rockSlide());
        }
    } 
    
    
    
    public System.Collections.IEnumerator rockSlide()
    {
        quakeRock.AddComponent(typeof(Rigidbody));
        quakeRock.rigidbody.mass = 10;
        quakeRock.rigidbody.AddForce(2000, 1000, 2000);
        quakeRock.rigidbody.AddTorque(1000, 500, -1000);
        
        rockSlideDust2.particleEmitter.emit = true;
        
        yield return new WaitForSeconds(0.25f);
        
        quakeRock2.AddComponent(typeof(Rigidbody));
        quakeRock2.rigidbody.mass = 10;
        quakeRock2.rigidbody.AddForce(3000, 1000, 3000);
        quakeRock2.rigidbody.AddTorque(1000, 500, -1000);
        
        rockSlideDust1.particleEmitter.emit = true;
        
        yield return new WaitForSeconds(2);
        rockSlideDust1.particleEmitter.emit = false;
        rockSlideDust2.particleEmitter.emit = false;
        yield return new WaitForSeconds(1);
       
        // Destroy takes effect at the end of the frame while the BoxCollider is added at once. The
        // Rigidbody added earlier is kept, so the rocks stay under physics.
        Destroy(quakeRock.gameObject.collider);
        quakeRock.gameObject.AddComponent(typeof(BoxCollider));
        
        Destroy(quakeRock2.gameObject.collider);
        quakeRock2.gameObject.AddComponent(typeof(BoxCollider));
        
        Destroy(deathTrigger);
        spawnpoint.collider.enabled = true;
        jpFuel.collider.enabled = true;
        Destroy(this);
    }
}
