/*
 * Drives a weapon each frame. Holding Fire1 fires rate-limited raycast shots that hurt enemies and
 * spawn a hit effect chosen by tag. An empty magazine starts a timed reload coroutine, and holding
 * Fire2 lerps the camera FOV and weapon position between aimed and normal settings.
 */
using UnityEngine;
using System.Collections;

public class WeaponScript : MonoBehaviour {

	/// <summary>
	/// Minimum seconds between shots, compared against lastFired in Firing.
	/// </summary>
	public float fireRate;
	private float lastFired;

	public float clipSize;
	public int clipAmount;
	public float reloadTime;

	public Vector3 blowBackPos;
	public Vector3 randomizerPos;
	public Vector3 blowBackRot;
	public Vector3 randomizerRot;
	public float blowBackSpeed;
	public float backingSpeed;

	private bool isReloading;

	public float currentAmmo;
	public int currentClipAmount;

	public Vector3 aimPos;
	public Vector3 startPos;
	public float aimSpeed;

	public float damage;
	public float damageRandomizer;

	//current vectors
	private float blowBackPosX, blowBackPosY, blowBackPosZ, blowBackRotX, blowBackRotY, blowBackRotZ;

	//particles
	public GameObject hitParticle;
	public GameObject bloodParticle;
	public GameObject metalParticle;
	private GameObject partToEmit;

	//fov 
	public float aimedFOV;
	public float normalFOV;
	public Camera cam;

	//raycast
	public Transform firePoint;

	//muzzleFlash
	public ParticleSystem muzzle;

	//reload Trigger
	public Animator reloader;

	// Use this for initialization
	void Start () {
		currentAmmo = clipSize;
		currentClipAmount = clipAmount;
		// Starting from the current time means the first shot is possible only after fireRate
		// seconds.
		lastFired = Time.time;

	}
	
	// Update is called once per frame
	void Update () {

		print(isReloading);

		if(Input.GetButton("Fire1") && !isReloading && currentAmmo > 0)
		{
			Firing();
		}

		// Reload refills currentAmmo before its first yield, so only one coroutine starts per
		// empty magazine.
		if(currentAmmo <= 0 && currentClipAmount > 0)
		{
			StartCoroutine(Reload());
		}

		if(Input.GetButton("Fire2"))
		{
			Aim();
		}
		else
		{
			AimOut();
		}
	}

	void Aim()
	{
		// Lerp by deltaTime*aimSpeed closes a fixed fraction of the remaining gap each frame;
		// aimSpeed 5 at 0.02 s covers 10%, so the approach slows near the target.
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView , aimedFOV , Time.deltaTime * aimSpeed);
		transform.localPosition = Vector3.Lerp(transform.localPosition , aimPos, aimSpeed * Time.deltaTime);
	}

	void AimOut()
	{
		cam.fieldOfView = Mathf.Lerp(cam.fieldOfView , normalFOV , Time.deltaTime * aimSpeed);
		transform.localPosition = Vector3.Lerp(transform.localPosition , startPos, aimSpeed * Time.deltaTime);
	}

	/// <summary>
	/// Ammo is refilled at once, isReloading blocks firing for reloadTime, and then one spare clip
	/// is consumed.
	/// </summary>
	IEnumerator Reload ()
	{
		currentAmmo = clipSize;
		reloader.SetTrigger("reload");
		print("beforecoroutinereload") ;

		isReloading = true;
		yield return new WaitForSeconds(reloadTime);
		if(isReloading){
			currentClipAmount --;
			isReloading = false;
		}

	}

	void Firing()
	{
		print("firing");
		// With fireRate 0.1, at most ten shots per second pass this check.
		if(currentAmmo > 0 && Time.time > lastFired + fireRate)
		{
			currentAmmo -= 1;
			audio.Play();
			//animate
			BlowBack();
			muzzle.Emit(2);


			RaycastHit hit;
			Vector3 fwd = firePoint.TransformDirection(Vector3.forward);
			if(Physics.Raycast(firePoint.position ,fwd, out hit))
			{
				if (hit.transform.tag == "Enemy")
				{
					// Damage goes to the EnemyAI on the hit object's parent, with a uniform random
					// offset: damage 20 and randomizer 5 deal between 15 and 25.
					EnemyAI enemyScript = hit.transform.parent.GetComponent<EnemyAI>();
					enemyScript.Hurt(damage + Random.Range(-damageRandomizer, damageRandomizer));
					partToEmit = bloodParticle;
				}
				else if(hit.transform.tag == "Metal"){

					partToEmit = metalParticle;
				}
				else
				{
					partToEmit = hitParticle;
				}

				// The effect's up axis is aligned to the surface normal, and parenting it to the
				// hit transform keeps it attached if that object moves.
				Quaternion orientation = Quaternion.FromToRotation(Vector3.up, hit.normal);
				Vector3 position = hit.point;

				GameObject hitPart = Instantiate(partToEmit, position, orientation) as GameObject;

				hitPart.transform.parent = hit.transform;
			}

			lastFired = Time.time;
		}
	}


	void BlowBack()
	{
		// Each axis with a nonzero blow-back value picks a random target within plus or minus the
		// matching randomizer; a zero axis keeps its current value.
		if(blowBackPos.x != 0)
		{
			blowBackPosX = Random.Range(blowBackPos.x - randomizerPos.x,blowBackPos.x + randomizerPos.x);
		}
		else
		{
			blowBackPosX = transform.localPosition.x;
		}
		if(blowBackPos.y != 0)
		{
			blowBackPosY = Random.Range(blowBackPos.y - randomizerPos.y,blowBackPos.y + randomizerPos.y);
		}
		else
		{
			blowBackPosY = transform.localPosition.y;
		}
		if(blowBackPos.z != 0)
		{
			blowBackPosZ = Random.Range(blowBackPos.z - randomizerPos.z,blowBackPos.z + randomizerPos.z);
		}
		else
		{
			blowBackPosZ = transform.localPosition.z;
		}

		if(blowBackRot.x != 0)
		{
			blowBackRotX = Random.Range(blowBackRot.x - randomizerRot.x,blowBackRot.x + randomizerRot.x);
		}
		else
		{
			blowBackRotX = transform.localEulerAngles.x;
		}
		if(blowBackRot.y != 0)
		{
			blowBackRotY = Random.Range(blowBackRot.y - randomizerRot.y,blowBackRot.y + randomizerRot.y);
		}
		else
		{
			blowBackRotY = transform.localEulerAngles.y;
		}
		if(blowBackRot.z != 0)
		{
			blowBackRotZ = Random.Range(blowBackRot.z - randomizerRot.z,blowBackRot.z + randomizerRot.z);
		}
		else
		{
			blowBackRotZ = transform.localEulerAngles.z;
		}
		
		Vector3 blowBackTargetPosition = new Vector3(blowBackPosX,blowBackPosY,blowBackPosZ);
		Quaternion blowBackTargetRotation = Quaternion.Euler(blowBackRotX,
		                                                     blowBackRotY,
		                                                     blowBackRotZ);

		// Only one partial step is applied per shot; Aim and AimOut pull the position back on
		// later frames, but nothing here resets the rotation.
		transform.localPosition = Vector3.Lerp(transform.localPosition , blowBackTargetPosition , Time.deltaTime * blowBackSpeed);
		transform.localRotation = Quaternion.Lerp(transform.localRotation , blowBackTargetRotation , Time.deltaTime * blowBackSpeed);
	}
}
