/*
 * Drives an enemy that spots the player by distance and view angle. It then chases with a
 * NavMeshAgent until within fireDistance, and stops there to fire raycast shots. The first shot
 * starts a delayed pick of a free cover point. While changingCover is set, Update walks the enemy
 * there and Detected stays idle; on arrival it turns to face the player. Hurt plays death
 * animations, bumps a shared kill counter once and disables this script three seconds later.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour {
	
	public float health;
	public ParticleSystem particle;
	public float fireRate;
	private float lastTime;
	public float ammo;
	public float detectDistance;
	public float fireDistance;
	public float distOffset;
	public float detectAngle;
	public float coverRadius;
	private float currentAmmo;
	public Transform player;
	private bool playerDetected;
	private bool isFiring;
	private bool isMoving;
	private bool isReloading;
	private float dist;
	private Transform thisTransform;
	private NavMeshAgent agent;
	private Transform coverToGo;
	public float reloadTime;
	private bool canMoveToCover;
	private Vector3 lastPos;
	private bool changingCover;
	public Transform[] covers;
	private bool reachedCover;
	private int rand;
	private bool canRotate;
	public Vector3 spray;
	public float randomize;
	private PlayerControllerIS playerScript;
	public float damage;
	public float damageRandomizer;
	public GameObject hitParticle; 
	
	public Animator animator;   
	private bool canFire = true;
	private bool canStartCoroutine = true;
	
	private bool canMove = true;
	
	private bool canRandomize = true;
	
	
	/// <summary>
	/// Hashed once so SetBool avoids string lookups every call.
	/// </summary>
	private int walking = Animator.StringToHash("walking");
	private int firing = Animator.StringToHash("firing");
	private int reloading = Animator.StringToHash("reloading");
	private int dying = Animator.StringToHash("dying");
	private bool ableFire = true;
	private bool forOnce = true;
	
	private float origFireRate;
	
	public bool isCombatReady;
	void Start(){
		Screen.lockCursor = true;
		origFireRate = fireRate;
		lastTime = Time.time;
		thisTransform = transform;
		agent = thisTransform.GetComponent<NavMeshAgent>();
		playerScript = player.GetComponent<PlayerControllerIS>();
		
		currentAmmo = ammo;
		
		if(isCombatReady)
			Detected();
	
	}
	
	void Update(){
		
		// Re-rolled each frame within ±0.2 s of the inspector value: 0.5 gives 0.3–0.7 s between
		// shots.
		fireRate = Random.Range(origFireRate - 0.2f, origFireRate + 0.2f);
		
		dist = Vector3.Distance(player.position , thisTransform.position);
		
		//detect
		
		Vector3 toPlayer = player.position - thisTransform.position;
		Vector3 frw = thisTransform.forward;
		float angle = Vector3.Angle(toPlayer, frw);
		
		if(dist < detectDistance && angle<detectAngle){
			Detected();
			playerDetected = true;
			lastPos = thisTransform.position;
			}
		else{
			
			}
		if(changingCover)
				ChangeCover(coverToGo);
		
		// Each frame with no ammo starts another Reload until one refills after two seconds.
		if(currentAmmo <= 0){
			StartCoroutine(Reload());
			}
		
		if(canRotate){
			Vector3 lookDirection = (player.position - thisTransform.position).normalized;
			Quaternion lookRotation = Quaternion.LookRotation(lookDirection); 
			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, lookRotation, Time.deltaTime * 5);
			}	
		
		
	}
	
	IEnumerator Reload(){
		animator.SetBool(reloading, true);
		animator.SetBool(walking, false);
		animator.SetBool(firing, false);
			yield return new WaitForSeconds(2);
			currentAmmo = ammo;
		
		
	
		
	}
	
	
	
	/// <summary>
	/// Does nothing while moving to cover; otherwise chases beyond fireDistance, or stops and fires
	/// while ammo remains.
	/// </summary>
	void Detected(){
		
		if(!changingCover){
		if(dist > fireDistance){
			agent.SetDestination(player.position);
			isMoving = true;
			}
		else{
			
			agent.Stop();
			isMoving = false;
			
			if(currentAmmo > 0){
			Fire();
			}
			
			
			
			}
		}
		
	}
	
	void Fire(){
		thisTransform.LookAt(player);
		animator.SetBool(firing, true);
		animator.SetBool(reloading, false);
		animator.SetBool(walking, false);
		
		print("shooting");
		
		// Only the first Fire call starts the cover timer; nothing in this class sets the flag
		// back.
		if(canStartCoroutine){
			canStartCoroutine = false;
			StartCoroutine(WaitForCoverCheck());
			
		}
		
		// ableFire is cleared on death, so a dead enemy never shoots.
		if(Time.time > lastTime + fireRate && ableFire){
			audio.Play();
			currentAmmo--;
			particle.Emit(2);
			RaycastHit hit;
			// The random offset is added to the unnormalized player vector in world units, so the
			// angular spread narrows with distance. With spray.x 0 and randomize 0.5, the x offset
			// falls in -0.5..0.5.
			Vector3 dir = (player.position - thisTransform.position) + new Vector3(Random.Range(spray.x - randomize, spray.x + randomize),Random.Range(spray.y- randomize, spray.y + randomize) ,0); 
			if(Physics.Raycast(thisTransform.position, dir, out hit, 1000)){
				if(hit.transform.tag == "Player"){
					 // For example damage 10 with damageRandomizer 2 deals between 8 and 12.
					 playerScript.Hurt(damage + Random.Range(-damageRandomizer, damageRandomizer));
					}
				else{
					Quaternion rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
					Vector3 hitPoint = hit.point;
					GameObject hitEffect = Instantiate(hitParticle, hitPoint, rotation) as GameObject;
					// Parenting keeps the impact effect attached to a moving hit object.
					hitEffect.transform.parent = hit.transform;
				
					}
				
				}
			
			
			
			Debug.DrawRay(thisTransform.position, dir, Color.red);
			lastTime = Time.time;
			}
		
		
	}
	
	IEnumerator WaitForCoverCheck(){
		// The int overload excludes the upper bound, so the wait is 1–4 whole seconds.
		yield return new WaitForSeconds(Random.Range(1, 5));
		if(canRandomize){
			
			print("xx"); 
			canRandomize = false;
			
		 // If the first random cover is occupied, one more is rolled and taken without checking;
		 // an empty covers array throws on covers[0].
		 rand = Random.Range(0, covers.Length);
		 CoverScript coverScript = covers[rand].GetComponent<CoverScript>();
				if(!coverScript.occupied){
					coverToGo = covers[rand].transform;
					changingCover = true;
					coverScript.occupied = true;
		
					}
				else{
					rand = Random.Range(0, covers.Length);
					coverScript = covers[rand].GetComponent<CoverScript>();
					coverToGo = covers[rand].transform;
					coverScript.occupied = true;
					changingCover = true;
					}
		}
	}
	
	void ChangeCover(Transform cover){
		// Within 5 units counts as arrived: the agent stops and the enemy starts turning toward
		// the player.
		if(Vector3.Distance(cover.position, thisTransform.position) < 5 ){
			reachedCover = true;
			changingCover = false;
			agent.Stop();
			canRotate = true;
			
			}
		else{
			canRotate = false;
			animator.SetBool(walking, true);
			animator.SetBool(firing, false);
			animator.SetBool(reloading, false);
			agent.SetDestination(cover.position);
			}
		
	}
	
	public void Hurt(float damage){
		health -= damage;
		if(health <= 0){
			
			
			animator.SetBool(dying, true);
			animator.SetBool(firing, false);
			animator.SetBool(reloading, false);
			animator.SetBool(walking, false);
			ableFire = false;
			
			// Guards the shared count, since Hurt can be called again after health reaches zero.
			if(forOnce){
				forOnce = false;
				EnemyCounterKurtlar.enemyCount++;
			}
			
			StartCoroutine(waitanddisable());
			}
	}
	
	/// <summary>
	/// After the death animation has three seconds, the first CapsuleCollider in children and this
	/// script's Update are turned off.
	/// </summary>
	IEnumerator waitanddisable(){
		yield return new WaitForSeconds(3);
		
		CapsuleCollider col = gameObject.GetComponentInChildren<CapsuleCollider>();
		col.enabled = false;
		enabled = false;
	}
	
	
}
