/*
 * When an object named "Player" enters this trigger, a timed sequence freezes the player, plays an
 * entangling vine model and dust under them, flags the character to die through the ground, ties a
 * vine bone to the sinking ragdoll, then fades the screen, cleans up and finally sends
 * "reactivate" to each reset object. event1Enabled is cleared before the coroutine's first yield
 * and set again only at its very end, so entering again during the roughly ten second run starts
 * nothing.
 */
using UnityEngine;
using System.Collections;

public class dragUnderActions : MonoBehaviour
{
	private GameObject player;
	private GameObject mcCamera;
	private GameObject robotArm;
	public Transform vines;
	private Transform entanglingVines;
	public Transform vineDust;
	private Transform vineDustParticles;
	private float eventDuration = 7.0f;
	private float event1Time;
	private bool event1Active;
	private bool event1Enabled = true;
	public float strikeSpeed = 2.0f;
	private int stage;
	
	private Vector3 origPosition;
	private Quaternion origRotation;
	
	public GameObject [] resetObjects;
	
	public void Start ()
	{
		mcCamera = GameObject.Find("/MasterCameraRig");
		robotArm = GameObject.Find("/Player/robotArm");
		player = GameObject.Find("/Player");
	}
	
	public void Update ()
	{
	}
	
	public IEnumerator clawPlayer ()
	{
		audio.Play();
		(player.GetComponent("LPThirdPersonController") as LPThirdPersonController).Frozen = true;
		player.animation.Play("Entangled");
		
		//vine animation
		 if (vines)
		{
			// The vines spawn at the player's pose; at speed 3 with ClampForever the clip holds
			// its last frame until it is played in reverse further down.
			entanglingVines = Instantiate(vines, player.transform.position, player.transform.rotation) as Transform;
			entanglingVines.gameObject.layer = 15; 
			entanglingVines.gameObject.name = "entanglingVines";
			entanglingVines.transform.gameObject.animation["EntangleFromBelow"].speed = 3;
			entanglingVines.transform.gameObject.animation["EntangleFromBelow"].wrapMode = WrapMode.ClampForever;
			entanglingVines.transform.gameObject.animation.Play("EntangleFromBelow");
		}
		
		//dust rising animation
		if (vineDust)
		{
			vineDustParticles = Instantiate(vineDust, player.transform.position, player.transform.rotation) as Transform;
			vineDustParticles.transform.particleEmitter.emit = true;
		}
		transform.Find("DustParticles").particleEmitter.emit = true;
		
		//start fall anim timer
		event1Time = Time.time;
		event1Active = true;
		event1Enabled = false;
		transform.Find("BigDustParticles").particleEmitter.emit = true;
		
		yield return new WaitForSeconds(0.3f);
		//turn off vine dust
		if (vineDust)
			vineDustParticles.transform.particleEmitter.emit = false;
		(player.GetComponent("characterDamage") as characterDamage).dieThroughGround = true;
		
		// Waits one frame before the lookups below, which search by full path and so match only a
		// root object named exactly "PlayerRagdollSink(Clone)".
		yield return null;
		
		GameObject ragdoll = GameObject.Find("/PlayerRagdollSink(Clone)");
		GameObject ragdollSpine = GameObject.Find("/PlayerRagdollSink(Clone)/Armature_001/master/spine_base");
		if (vines)
		{
			Transform vineBone = entanglingVines.transform.Find("Armature/Bone/Bone_001");
		
			// The spine is moved onto the bone before the joint is connected, so the two bodies
			// join at the same point; the reverse play at speed -1 then pulls the vines back down
			// with the joint attached.
			ragdollSpine.transform.position = vineBone.transform.position;
		
			ConfigurableJoint configJoint = (vineBone.GetComponent(typeof(ConfigurableJoint)) as ConfigurableJoint);
			configJoint.connectedBody = ragdollSpine.rigidbody;
		
			entanglingVines.transform.gameObject.animation["EntangleFromBelow"].speed = -1;
			entanglingVines.transform.gameObject.animation.Play("EntangleFromBelow");
		}
		
		yield return new WaitForSeconds(0.25f);
		
		FadeInOrOut.FadeAndLoadLevel (true, new Color(0.2f,0,0,0.5f), 0.5f, 0); 
		
		transform.Find("DustParticles").particleEmitter.emit = false;
		
		yield return new WaitForSeconds(1);
		
		transform.Find("BigDustParticles").particleEmitter.emit = false;
		
		// Counting from the trigger, the vines are destroyed after about 5.3 s plus one frame, and
		// the reset messages go out 5 s after that.
		yield return new WaitForSeconds(3.75f);
		
		if (vines)
			Destroy(entanglingVines.gameObject);
		
		yield return new WaitForSeconds(5f);
		
		foreach (GameObject rObject in resetObjects)
		{
			// DontRequireReceiver lets objects without a reactivate method be skipped without an
			// error; an empty array sends nothing.
			rObject.SendMessage("reactivate",SendMessageOptions.DontRequireReceiver);
		}
		
		event1Active = false;
		event1Enabled = true;
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.name == "Player" && event1Enabled)
		{
			StartCoroutine(clawPlayer());
		} 
	}
	
	/// <summary>
	/// Copies world position and rotation from src to dst, then for each child of dst looks up a
	/// child of src with the same name and recurses; a child with no match keeps its pose and its
	/// whole subtree is left as it is.
	/// </summary>
	public static void CopyTransformsRecurse (Transform src, Transform dst) {
		dst.position = src.position;
		dst.rotation = src.rotation;
		foreach (Transform child in dst) {
			// Match the transform with the same name
			Transform curSrc = src.Find (child.name);
			if (curSrc) 
				CopyTransformsRecurse (curSrc, child);
		}


	}
}
