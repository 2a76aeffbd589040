/*
 * Drives a first-person character through Unity's CharacterController, and can also walk it to a
 * clicked point. Each frame Update calls three methods in order. CheckMoveDirection turns the
 * input axes into direction flags. CheckStatus turns those flags, the Shift key and a CapsLock jog
 * toggle into a target speed, a jump power and a stamina change. Move eases the real speed toward
 * that target, applies jumping and gravity, and moves the controller. These methods share the
 * direction flags, statusSpeed, jumpPower and stamina, so their order matters; Update also handles
 * crouching, camera sway, the damage overlay and health easing, while the public Hurt applies
 * damage.
 */
using UnityEngine;

[RequireComponent (typeof(CharacterController))]

public class PlayerControllerIS : MonoBehaviour {
	
	/// <summary>
	/// Animator parameter IDs are hashed once so the SetBool and SetTrigger calls on camAnimator do
	/// no string lookups each frame.
	/// </summary>
	private int walkHash = Animator.StringToHash ("walking");
	private int runHash = Animator.StringToHash ("running");
	private int jumpHash = Animator.StringToHash ("jumped");
	
	/// <summary>
	/// Flips between -1 and 1 on each C press; starting at -1 makes the first press evaluate to 1,
	/// which shrinks the collider.
	/// </summary>
	private int croucher = -1;
	
	//PLAYER VARIABLES
	//player HP
	public float health;
	public float walkingSpeed;
	public float joggingSpeed;
	public float runningSpeed;
	public float backwardsReducer;
	public float sidewaysReducer;
	public float speedAcceleration;
	public float walkingJumpPower;
	public float joggingJumpPower;
	public float runningJumpPower;
	public float jumpAcceleration;
	public float airControl;
	public float gravity;
	private float stamina;
	public float maximumStamina;
	public float jogStaminaDecrease;
	public float runStaminaDecrease;
	public float jumpStaminaDecrease;
	public float staminaIncreaseAcc;
	public float staminaDecreaseLimit;
	public float staminaAffectSpeedAmount;
	public Vector2 decreasedSpeedPercentage;
	public Vector2 inputSmoothing;
	
	/// <summary>
	/// Scales run and jog speed down when stamina is low; 1 means no penalty, and Move keeps it
	/// updated.
	/// </summary>
	private float staminaSpeedMultiplier;
	
	private float yMovement;
	private float currentSpeed;
	
	private float statusSpeed;
	private float jumpPower;
	
	/// <summary>
	/// The input actually used for movement: it equals live input on the ground, and in the air it
	/// is the takeoff input plus scaled live input.
	/// </summary>
	private float recordedVerticalMovement;
	private float recordedHorizontalMovement;
	
	/// <summary>
	/// Input captured on the last grounded frame, so a jump keeps its takeoff direction.
	/// </summary>
	private float vertRecord1;
	private float horRecord1;
	
	private float horizontalAxis;
	private float verticalAxis;

	private Transform thisTransform;
	private CharacterController controller;
	private GUIText guiText1;
	private GUIText guiText2;
	private GUIText guiText3;
	private GUIText guiText4;
	private GUIText guiText5;
	private GUIText guiText6;
	/// <summary>
	/// Position at the previous CheckStatus; movement is detected from any change in position, not
	/// from input.
	/// </summary>
	private Vector3 lastPosition;
	private Vector3 moveDirection;
	
	/// <summary>
	/// CapsLock toggle: when true and Shift is not held, the character jogs instead of walking.
	/// </summary>
	private bool walkOrjog;
	
	private bool movingHorizontal;
	private bool movingBackwards;
	private bool movingForward;
	private bool movingBothHorAndVer;
	public bool isMoving;
	public bool isWalking;
	public bool isJogging;
	public bool isRunning;
	
	//Camera looking variables
	public Transform cameraHolder;
	public Vector2 cameraLerpAmount;
	public bool cameraLerpAllowed;
	public float cameraLerpSmooth;
	
	//Health GUIText
	public GUIText text;
	
	public GUITexture bloodyScreen;
	public float alpha;
	
	public float crouchSpeed;
	public Vector3 crouchPos;
	private Vector3 startPos;
	private bool crouched;
	private CharacterController charCont;
	
	public Transform cameraShake;
	
	private bool jumpCheck;
	
	public Animator camAnimator;
	public bool useFPSAnims; 
	
	//RPG movement
	public bool mouseFollower; // if this is checked in inspector - the object will move to mouse with 3rd person controls and free look
	public Camera currentCamera;
	public Vector3 destinationPosition;
	public float destinationDistance;
	/// <summary>
	/// Set by a valid left click in mouseFollower mode; while true, Update turns and moves the
	/// character toward hitPoint.
	/// </summary>
	private bool canMoveToMouse;
	private Vector3 moveVector;
	/// <summary>
	/// Click target, flattened to the character's height so that turning toward it is a pure yaw.
	/// </summary>
	private Vector3 hitPoint = Vector3.zero;
	private float lerpingSpeed=2.5f;
	public Animator modelAnims;
	private int started = Animator.StringToHash ("started");
	private int stillWalking = Animator.StringToHash ("stillWalking");
	/// <summary>
	/// Lets Update keep raising stillWalking; it is cleared on arrival so the flag stays off until
	/// the next click.
	/// </summary>
	private bool canSetStillWalking=true;
	
	//GUI Health
	public bool showHealth;
	
	void Start () { 
		Time.timeScale = 1;
		health = 1000;
		// The standing camera position recorded here is what the crouch code eases back to.
		startPos = cameraHolder.localPosition;
		stamina = maximumStamina;
		staminaSpeedMultiplier = 1;
		statusSpeed = walkingSpeed;
		charCont = transform.GetComponent<CharacterController>();
		thisTransform = transform;
		controller = gameObject.GetComponent<CharacterController>();
		destinationPosition=transform.position;
	}
	
	
	private AnimatorStateInfo lastAnimStateInfo;
	void Update () { 	
		// Eases health toward 100 every frame with t = 5*deltaTime, about 0.083 at 60 fps. The
		// 1000 set in Start and any damage taken both settle near 100 within about a second.
		health = Mathf.Lerp (health,100,Time.deltaTime*5);
		if(canMoveToMouse){
			// Direction to the target at the character's own height; LookRotation then gives a
			// yaw-only turn, blended at 15*deltaTime per frame.
			Vector3 targetDir = new Vector3 (hitPoint.x, transform.position.y, hitPoint.z)-transform.position;
			Quaternion targetRotation = Quaternion.LookRotation (targetDir);
			transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, Time.deltaTime*15);
			controller.Move (moveVector*Time.deltaTime);
			if(canSetStillWalking){
				modelAnims.SetBool(stillWalking,true);
			}
		}
		// Arrival test: a squared distance under 0.35 means within about 0.59 units. After that
		// the step is cut to a quarter each frame, so the character slows to a stop and the walk
		// flag drops.
		if((hitPoint-transform.position).sqrMagnitude<.35f){
			moveVector*=.25f;
			modelAnims.SetBool(stillWalking,false);
			canSetStillWalking=false;
		}
		
		destinationDistance = Vector3.Distance(destinationPosition,transform.position);
		if(showHealth){
			text.text = health.ToString();
		}
		
		// Relaxes any tilt added by Hurt back to level by a fraction of 2*deltaTime each frame.
		cameraShake.localRotation = Quaternion.Slerp(cameraShake.localRotation, Quaternion.Euler(0, 0, 0), Time.deltaTime * 2);
		// CheckStatus reads the flags set just before it, and Move uses the statusSpeed and
		// jumpPower that CheckStatus produces.
		CheckMoveDirection();
		CheckStatus();
		Move();
		if(cameraLerpAllowed){
			CameraLerp();
		}
		// The blood overlay alpha, set to 1 by Hurt, loses 0.5*deltaTime of what remains each
		// frame; the colour is written every frame so the overlay follows it.
		if(alpha > 0){
			alpha = Mathf.Lerp(alpha, 0, .5f * Time.deltaTime);		
		}
		bloodyScreen.color = new Color(1, 1, 1, alpha);
		if(Input.GetKeyDown(KeyCode.C)){
			croucher = croucher * -1;
			// The first press (croucher 1) lowers the collider centre by 0.5 and its height by 1.
			// The next press (croucher -1) adds both back, so an even number of presses restores
			// the original shape.
			charCont.center -=(new Vector3(0,.5f,0) * croucher);
			charCont.height -= (1 * croucher);	
			crouched = !crouched;
		}
		
		// The camera eases toward crouchPos or the standing position every frame at
		// crouchSpeed*deltaTime, so toggling partway just redirects the blend.
		if(crouched){
			cameraHolder.localPosition = Vector3.Lerp(cameraHolder.localPosition,crouchPos,Time.deltaTime * crouchSpeed);
		}
		else {
			cameraHolder.localPosition = Vector3.Lerp(cameraHolder.localPosition,startPos,Time.deltaTime * crouchSpeed);		
		}
	}
	private void CheckMoveDirection () {
		horizontalAxis = Input.GetAxis("Horizontal");
		verticalAxis = Input.GetAxis("Vertical");
		
		// When both axes read zero no branch matches, so the flags keep last frame's values;
		// CheckStatus reads them only while isMoving is true.
		if(horizontalAxis != 0 && verticalAxis == 0) {
               movingHorizontal = true;
			movingBackwards = false;
			movingForward = false;
			movingBothHorAndVer = false;
        } else if (horizontalAxis == 0 && verticalAxis < 0) {
			movingHorizontal = false;
			movingBackwards = true;
			movingForward = false;
			movingBothHorAndVer = false;
		} else if (horizontalAxis == 0 && verticalAxis > 0) {
			movingHorizontal = false;
			movingBackwards = false;
			movingForward = true;
			movingBothHorAndVer = false;
		} else if (horizontalAxis != 0 && verticalAxis != 0) {
			movingHorizontal = false;
			movingBackwards = false;
			movingForward = false;
			movingBothHorAndVer = true;		
		}
	}
	
	private void CheckStatus() {
		isMoving = lastPosition != thisTransform.position;
		lastPosition = thisTransform.position;
		
		// Standing still regenerates stamina at staminaIncreaseAcc per second and clears every
		// gait flag.
		if(!isMoving) {
			if(stamina < maximumStamina) {
				stamina += staminaIncreaseAcc * Time.deltaTime;
			}
			isWalking = false;
			isJogging = false;
			isRunning = false;
		}
		
		if(Input.GetKeyDown(KeyCode.CapsLock)){
			walkOrjog = !walkOrjog;	
		}
		
		// Shift takes priority over the jog toggle, and both need stamina above zero; otherwise
		// the walking branch runs and stamina regenerates.
		if(Input.GetKey(KeyCode.LeftShift) && stamina > 0) {
			if(isMoving) {
				isWalking = false;
				isJogging = false;
				isRunning = true;
				
				if(useFPSAnims){
					camAnimator.SetBool(runHash,true);
					camAnimator.SetBool(walkHash,false);
				}
				
				// jumpPower eases toward the current gait's jump strength rather than switching to
				// it, so a jump just after a gait change uses a value in between.
				jumpPower = Mathf.Lerp(jumpPower,runningJumpPower,Time.deltaTime * jumpAcceleration);
				
				stamina -= runStaminaDecrease * Time.deltaTime;
				
				// Diagonal factor: with sidewaysReducer 0.8 and backwardsReducer 0.6, it is 0.8 +
				// 0.1 = 0.9 moving forward-diagonally and 0.6 + 0.1 = 0.7 moving back-diagonally.
				float opposite = verticalAxis < 0 ? backwardsReducer : sidewaysReducer;
				
				if(movingBackwards) {
					statusSpeed = runningSpeed * backwardsReducer * staminaSpeedMultiplier;
				} else if(movingHorizontal) {
					statusSpeed = runningSpeed * sidewaysReducer * staminaSpeedMultiplier;
				} else if(movingBothHorAndVer) {
					statusSpeed = runningSpeed * (opposite + (sidewaysReducer-backwardsReducer)/2) * staminaSpeedMultiplier;
				} else if(movingForward) {
					statusSpeed = runningSpeed * staminaSpeedMultiplier;
				}
				
				// Floor on the stamina penalty: running speed is held at or above
				// decreasedSpeedPercentage.x / .y of runningSpeed; for example, 50/100 keeps at
				// least half.
				if(statusSpeed < runningSpeed * decreasedSpeedPercentage.x / decreasedSpeedPercentage.y) {
					statusSpeed = runningSpeed * decreasedSpeedPercentage.x / decreasedSpeedPercentage.y;
				}
			}
		} else if(walkOrjog && stamina > 0){
			if(isMoving) {
				isWalking = false;
				isJogging = true;
				isRunning = false;
				
				if(useFPSAnims){
					camAnimator.SetBool(runHash,true);
					camAnimator.SetBool(walkHash,false);
				}
				
				jumpPower = Mathf.Lerp(jumpPower,joggingJumpPower,Time.deltaTime * jumpAcceleration);
				
				stamina -= jogStaminaDecrease * Time.deltaTime;
				
				float opposite = verticalAxis < 0 ? backwardsReducer : sidewaysReducer;
				
				if(movingBackwards) {
					statusSpeed = joggingSpeed * backwardsReducer * staminaSpeedMultiplier;
				} else if(movingHorizontal) {
					statusSpeed = joggingSpeed * sidewaysReducer * staminaSpeedMultiplier;
				} else if(movingBothHorAndVer) {
					statusSpeed = joggingSpeed * (opposite + (sidewaysReducer-backwardsReducer)/2) * staminaSpeedMultiplier;
				} else if(movingForward) {
					statusSpeed = joggingSpeed * staminaSpeedMultiplier;
				}
				
				// The same floor, applied to jogging speed.
				if(statusSpeed < joggingSpeed * decreasedSpeedPercentage.x / decreasedSpeedPercentage.y) {
					statusSpeed = joggingSpeed * decreasedSpeedPercentage.x / decreasedSpeedPercentage.y;
				}
			}
		} else {
			// Walking spends no stamina and ignores both staminaSpeedMultiplier and the floor, so
			// a tired character walks at full walkingSpeed while stamina refills.
			if(isMoving) {
				isWalking = true;
				isJogging = false;
				isRunning = false;
				
				if(useFPSAnims){
					camAnimator.SetBool(walkHash,true);
					camAnimator.SetBool(runHash,false);
				}
				
				jumpPower = Mathf.Lerp(jumpPower,walkingJumpPower,Time.deltaTime * jumpAcceleration);
				
				if(stamina < maximumStamina) {
					stamina += staminaIncreaseAcc * Time.deltaTime;
				}
				float opposite = verticalAxis < 0 ? backwardsReducer : sidewaysReducer;
				
				if(movingBackwards) {
					statusSpeed = walkingSpeed * backwardsReducer;
				} else if(movingHorizontal) {
					statusSpeed = walkingSpeed * sidewaysReducer;
				} else if(movingBothHorAndVer) {
					statusSpeed = walkingSpeed * (opposite + (sidewaysReducer-backwardsReducer)/2);
				} else if(movingForward) {
					statusSpeed = walkingSpeed;
				}
			}
		}
		
		
	}
	
	private void Move() {
		// Below staminaDecreaseLimit the multiplier eases toward stamina/limit; for example,
		// stamina 10 with limit 20 targets 0.5. Above the limit it snaps to 1, and at exactly the
		// limit it is left unchanged.
		if(stamina < staminaDecreaseLimit) {
			staminaSpeedMultiplier = Mathf.Lerp(staminaSpeedMultiplier,stamina/staminaDecreaseLimit,Time.deltaTime * staminaAffectSpeedAmount);
		}
		
		if(stamina > staminaDecreaseLimit) {
			staminaSpeedMultiplier = 1;
		}
		
		// inputSmoothing scales each raw axis separately before it reaches the movement vector.
		float horizontalMovement = Input.GetAxis("Horizontal") * inputSmoothing.x;
		float verticalMovement = Input.GetAxis("Vertical") * inputSmoothing.y;
		
		
		if(controller.isGrounded) {
			// jumpCheck is set by a Space press, and the camera jump trigger fires on the first
			// grounded frame after it.
			if(jumpCheck){
				jumpCheck = false;
				if(camAnimator) camAnimator.SetTrigger(jumpHash);
				
			}
			// Grounded frames copy live input into both the used and the takeoff records, so
			// airborne movement starts from the last grounded input.
			recordedVerticalMovement = verticalMovement;
			recordedHorizontalMovement = horizontalMovement;
			vertRecord1 = verticalMovement;
			horRecord1 = horizontalMovement;
			// A jump sets vertical speed to the current jumpPower and charges jumpStaminaDecrease
			// once.
			if(Input.GetKeyDown(KeyCode.Space)){
				jumpCheck = true;
				yMovement = jumpPower;
				stamina -= jumpStaminaDecrease;
			}
		} else {
			// In the air, only airControl times the live input is added to the takeoff input, and
			// gravity lowers vertical speed by gravity per second.
			recordedVerticalMovement = vertRecord1 + (verticalMovement * airControl);
			recordedHorizontalMovement = horRecord1 + (horizontalMovement * airControl);
			yMovement -= gravity * Time.deltaTime;
		}
		
		// Speed eases toward the gait target by (deltaTime/10)*speedAcceleration per frame, about
		// 0.017 at 60 fps with speedAcceleration 10.
		currentSpeed = Mathf.Lerp(currentSpeed, statusSpeed, (Time.deltaTime / 10) * speedAcceleration);
		
		if(!mouseFollower){			
			// The vector is built in local space and turned to world space; only x and z are
			// scaled by speed, so yMovement acts on its own as vertical velocity.
			moveDirection = new Vector3(recordedHorizontalMovement, yMovement, recordedVerticalMovement);
			moveDirection = thisTransform.TransformDirection(moveDirection);
			moveDirection.x *= currentSpeed;
			moveDirection.z *= currentSpeed;
			
			controller.Move(moveDirection * Time.deltaTime);
		}else{
			// A left click raycasts from the camera through the cursor, and hits under 0.5 units
			// away horizontally are ignored. Otherwise the start trigger fires and a step of 2.5
			// units per second toward the point is stored for Update to apply.
			if(Input.GetMouseButtonDown(0)){
				RaycastHit hit;							
				if(Physics.Raycast(currentCamera.ScreenPointToRay(Input.mousePosition),out hit)){
					if(hit.transform!=null){
						Vector3 toHitPoint = hit.point-transform.position;
						toHitPoint.y=0;
						if(toHitPoint.magnitude>.5f){						
							modelAnims.SetTrigger(started);
							canSetStillWalking=true;
							lastAnimStateInfo=modelAnims.GetCurrentAnimatorStateInfo(0);
							hitPoint = hit.point;
							hitPoint = new Vector3 (hitPoint.x, transform.position.y, hitPoint.z);
							canMoveToMouse = true;
							moveVector = toHitPoint.normalized * lerpingSpeed;
						}
					}
				}
			}
		}
	}
	
	private void CameraLerp () {
		// This frame's mouse movement becomes the target tilt: Mouse Y gives pitch and Mouse X
		// gives roll, scaled by cameraLerpAmount. When the mouse stops the target is zero, so the
		// holder eases back level at 10*deltaTime/cameraLerpSmooth.
		float horizontalLerp = Input.GetAxis("Mouse X")*cameraLerpAmount.x;
		float verticalLerp = Input.GetAxis("Mouse Y")*cameraLerpAmount.y;
		
		Quaternion cameraRot = Quaternion.Euler (verticalLerp, 0, horizontalLerp);
		cameraHolder.localRotation = Quaternion.Lerp(cameraHolder.localRotation, cameraRot,(Time.deltaTime*10)/cameraLerpSmooth);
	}
	
	/// <summary>
	/// Lowers health, shows the blood overlay at full, and nudges the shake tilt toward 4 degrees
	/// of pitch, which Update then relaxes. At health 0 or below it calls endTrigger.dieFadeOut
	/// with 4.
	/// </summary>
	public void Hurt(float damage){
		health -= damage;
		alpha = 1;
		cameraShake.localRotation = Quaternion.Slerp(cameraShake.localRotation, Quaternion.Euler(4, cameraShake.localEulerAngles.y, cameraShake.localEulerAngles.z), Time.deltaTime * 2);
		if(health <= 0){
			endTrigger.dieFadeOut(4);
		}
	}
	
	public EndTrigger endTrigger;
}
