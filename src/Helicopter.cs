/*
 * Drives a player helicopter that waits on the ground, takes off, then flies rightward under
 * physics with energy-limited upward boosts. OnEnable fills the energy, zeroes gravity, disables
 * the collider and starts the fly sound. TakeOff fires the animator trigger, and TakeOffIsDone
 * restores gravity and the collider and sets the flying flag that gates Update and collision
 * handling. While flying, Update refills energy, pushes right, pulls the camera along and boosts
 * on key press. Hitting a killer or success layer destroys the helicopter and tells the scene
 * controller.
 */
using UnityEngine;

[RequireComponent(typeof(Animator), typeof(Rigidbody2D))]
public class Helicopter : MonoBehaviour {

	// Editor :
	
	[SerializeField] private GameObject _colliderObj;
	[SerializeField] private GameObject _destroyEffect;
	[SerializeField] private AudioSource _flySound;
	[SerializeField] private LayerMask _killerLayer;
	[SerializeField] private LayerMask _successLayer;
	/// <summary>
	/// Supplies the camera that follows the helicopter horizontally, plus its offset and follow
	/// smoothing.
	/// </summary>
	[SerializeField] private LockCameraSetup _lockCameraSetup;
	
	[SerializeField] private float _flySpeed			= 1.0f	;
	[SerializeField] private float _pushUpForce			= 1.0f	;
	[SerializeField] private float _maxEnergy			= 100f	;
	[SerializeField] private float _initialEnergy		= 100f	;
	[SerializeField] private float _minEnergyPerPushUp	= 15	;
	[SerializeField] private float _maxEnergyPerPushUp	= 25	;
	[SerializeField] private float _energyRecoveryPerSeconds = 15;
	
	[SerializeField] private KeyCode _keyToFly = KeyCode.Space;
	
	private Animator _animator;
	private float _initialTime;
	private float _remainedEnergy;
	private bool _isFlying;
	/// <summary>
	/// Holds the original gravity scale while it is zeroed before take-off, so TakeOffIsDone can
	/// restore it.
	/// </summary>
	private float _gravityScaleBuffer;
	
	// get;set;
	public float remainedEnergyRatio
	{
		// With 50 energy left of 100 the ratio is 0.5.
		get
		{
			return _remainedEnergy/_maxEnergy;
		}
	}
	
	
	// Methods :

	void Awake()
	{
		_animator = GetComponent<Animator>();
	}
	
		// Use this for initialization
	void OnEnable () 
	{
		_remainedEnergy = _initialEnergy;
		
		_gravityScaleBuffer = rigidbody2D.gravityScale;
		rigidbody2D.gravityScale = 0;
		_initialTime = Time.time;
		
		// The collider stays off until take-off finishes, so ground contact cannot trigger KillMe
		// early.
		_colliderObj.collider2D.enabled = false;
		
		_flySound.Play();
	}
	float GenerateRandomPushUpEnergyRequirement()
	{
		// The float overload can return any value from min to max, so with 15 and 25 each boost
		// costs somewhere in that span.
		return Random.Range(_minEnergyPerPushUp,_maxEnergyPerPushUp);
	}
	public void TakeOff()
	{
		_animator.SetTrigger("takeOff");
	}
	void PushUp()
	{
		float energyRequirement = GenerateRandomPushUpEnergyRequirement();
		
		// With 20 energy and a draw of 22, no impulse is applied and no energy is spent.
		if(_remainedEnergy >= energyRequirement)
		{
			rigidbody2D.AddForce(Vector2.up * _pushUpForce,ForceMode2D.Impulse);
			
			_remainedEnergy -= energyRequirement;
		}
	}
	void UpdateLockCamera()
	{
		Transform lockCameraTransform = _lockCameraSetup.lockCamera.transform;
		
		// Only x follows the helicopter; with an xOffset of -5 the target sits 5 units right of
		// it.
		Vector3 targetPos = new Vector3( 
												transform.position.x - _lockCameraSetup.xOffset ,
												lockCameraTransform.position.y,
												lockCameraTransform.position.z);
		
		// Each frame moves the camera by deltaTime/smoothness of the remaining gap, e.g. 0.02/1
		// closes 2 percent.
		lockCameraTransform.position = Vector3.Lerp(
															lockCameraTransform.position,
															targetPos,
															Time.deltaTime/_lockCameraSetup.followSmoothness);
	}
	// Public
	public void KillMe(bool instantReloadLevel)
	{
		if(instantReloadLevel)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		
		// Instantiate
		if(_destroyEffect != null)
		{
			Instantiate(_destroyEffect,transform.position,Quaternion.identity);
		}
		// Inform scene
		GGJ.MonoManager<Scene2DController>.Instance.HelicopterIsDead();
		
		// Destory
		Destroy(gameObject);
	}
	
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(!_isFlying) return; 
			
		// Matches only when the mask holds exactly that one layer; a mask with several layers
		// never matches.
		if( 1<<coll.collider.gameObject.layer == _killerLayer.value)
		{
			KillMe(true);
		}
		else if( 1<<coll.collider.gameObject.layer == _successLayer.value)
		{
			KillMe(false);
		}
	}
	/// <summary>
	/// Marks the end of take-off: enables flight logic, restores gravity and turns collisions on.
	/// </summary>
	void TakeOffIsDone()
	{
		_isFlying = true;
		
		rigidbody2D.gravityScale = _gravityScaleBuffer;
		_colliderObj.collider2D.enabled = true;
	}
	// Update is called once per frame
	void Update () 
	{
		if(!_isFlying) return;
		
		// At 15 per second a 0.02 s frame adds 0.3; from 99.8 that gives 100.1, clamped to 100.
		if(_remainedEnergy < _maxEnergy )
		{
			float buffer = _remainedEnergy;
			buffer += _energyRecoveryPerSeconds * Time.deltaTime;
			
			if(buffer > _maxEnergy)
			{
				buffer = _maxEnergy;
			}
			
			_remainedEnergy = buffer;
		}
		
		// A continuous force, not a fixed speed, so horizontal velocity builds up against drag and
		// collisions.
		rigidbody2D.AddForce(Vector2.right * _flySpeed);
		
		UpdateLockCamera();
		
		// GetKeyDown fires once per press, so holding the key gives one boost.
		if(Input.GetKeyDown(_keyToFly))
		{
			PushUp();
		}
	}
	/// <summary>
	/// Serializable so its camera, offset and smoothing can be set in the inspector on the
	/// helicopter.
	/// </summary>
	[System.Serializable]
	class LockCameraSetup
	{
		[SerializeField] private Camera _lockCamera;
		[SerializeField] private float _xOffset = -5f;
		[SerializeField,Range(0.01f,10f)] private float _followSmoothness = 1f;
		
		public Camera lockCamera
		{
			get
			{
				return _lockCamera;
			}
		}
		public float xOffset
		{
			get
			{
				return _xOffset;
			}
		}
		public float followSmoothness
		{
			get
			{
				return _followSmoothness;
			}
		}
	}
}
