/*
 * Drives the player as a state machine on the z = 0 plane. Each physics step reads keyboard and
 * touch input, runs the handler for the current state, then eases the visible up direction toward
 * a target up vector. While grounded, the body is kinematic and slides along surfaces found by
 * downward raycasts. While airborne or stunned, it is a dynamic rigidbody pushed by input and
 * landed by a fan of raycasts. ChangeState is the one place that switches kinematic mode, layer
 * collisions, particles and animation, and the stun timer returns to airborne through
 * CancelVulnerable.
 */
using UnityEngine;

public enum PlayerState
{
	GROUNDED,
	AIRBORNE,
	VULNERABLE,
	DEAD
}

public enum LegState
{
	IDLE,
	JUMP,
	WALK
}

public class Player_beh : MonoBehaviour
{
	public PlayerState currentState = PlayerState.AIRBORNE;
	public LegState currentLegState = LegState.JUMP;
	/// <summary>
	/// Number of rays in the airborne landing fan; 12 gives one ray every 30 degrees.
	/// </summary>
	public float airborneHitChecks = 12;
	public GameObject characterModel;
	public GameObject cameraRef;
	public ParticleSystem zapParticles;
	public ParticleSystem stunParticles;
	public GameObject jumpIcon;
	private FollowCamera_beh cameraScriptRef;
	private float maxAirSpeed = 8f;
	private float airPushAmount = 10f;
	private float maxGroundSpeed = 10f;
	private float groundPushAmount = 10f;
	/// <summary>
	/// Gap kept between the surface contact and actualPosition while grounded; the three ground
	/// rays reach twice this, 0.7.
	/// </summary>
	private float groundedHeight = 0.35f;
	/// <summary>
	/// Reach of the airborne ray that picks which surface the player faces.
	/// </summary>
	private float groundOrientDist = 4f;
	/// <summary>
	/// Length of each ray in the airborne landing fan.
	/// </summary>
	private float groundCheckDist = 0.7f;
	/// <summary>
	/// Jump impulse; it also sets the airborne speed cap's bleed rate, (18 - 8) = 10 units per
	/// second.
	/// </summary>
	private float jumpForce = 18f;
	private float vulnerableTime = 1f;
	/// <summary>
	/// Target up vector that the transform eases toward each step, taken from surface normals or
	/// from input.
	/// </summary>
	Vector3 actualUp = new Vector3(0,1,0);
	/// <summary>
	/// Target position while grounded; the transform closes a quarter of the gap to it each step.
	/// </summary>
	Vector3 actualPosition = new Vector3(0,0,0);
	private float actualSquish = 1f;
	private float squishScale = 0.85f;
	Vector3 inputVector;
	private bool isJumping;
	private bool isShooting;
	private Player_Score pcScore;
	
	void Awake() {
		pcScore = GameObject.Find("Player").GetComponent("Player_Score") as Player_Score;
	}
	
	void Start ()
	{
		cameraScriptRef = cameraRef.GetComponent("FollowCamera_beh") as FollowCamera_beh;
	}
		
	void FixedUpdate ()
	{
		 //Force player onto 0 for Z
     	 Vector3 positionTarget = transform.position;
		 positionTarget.z = 0;	
		 transform.position = positionTarget;	
	
		Debug.DrawRay(actualPosition,actualUp*2,Color.magenta);
		Debug.DrawRay(actualPosition,transform.up*2,Color.white);
		
		// A dead player reads no new input, and the DEAD case below runs no handler.
		if(currentState != PlayerState.DEAD)
			UpdateInput();
		
		switch(currentState)
		{
			case PlayerState.GROUNDED:
				UpdateGrounded();
				break;
			
			case PlayerState.AIRBORNE:
				UpdateAirborne();
				break;
			
			case PlayerState.VULNERABLE:
				UpdateVulnerable();
				break;
			
			case PlayerState.DEAD:
				break;
		}
		// Moves transform.up by 20% of the remaining gap toward actualUp, then zeroes the x and y
		// angles so the body only turns about z.
		transform.up += 0.2f*(actualUp - transform.up);
		Vector3 fixEulers = transform.eulerAngles;
		fixEulers.x = 0;
		fixEulers.y = 0;
		transform.rotation = Quaternion.Euler(fixEulers);
		// Bounds only the grounded target height to ±10.5; the transform's own y is not clamped
		// here.
		actualPosition.y = Mathf.Clamp(actualPosition.y,-10.5f,10.5f);
	}
	
	//CURRENTSTATE CONTROLLER
	//===============================================
	public PlayerState GetState() { //Get current state
		return currentState;
	}
	
	//CHANGE CURRENT STATE
	//===============================================
	public void ChangeState(PlayerState newState)
	{
		// Stun particles go off on every call, even when the requested state is already current;
		// VULNERABLE switches them back on below.
		stunParticles.enableEmission = false;
		//Only change state if we're not already in that state
		if(newState != currentState)
		{
			switch(newState)
			{
				case PlayerState.GROUNDED: //GROUNDED
					ChangeLegState(LegState.IDLE);
					Physics.IgnoreLayerCollision(8,9,true); //Ignore Collisions between Player and Midground layer
					actualSquish = 1f;
					// Kinematic, so physics no longer moves the body and UpdateGrounded places it
					// directly, starting from the landing position stored next.
					GetComponent<Rigidbody>().isKinematic = true;
					actualPosition = transform.position;
					cameraScriptRef.SetZoom(false);
					currentState = PlayerState.GROUNDED;
					break;
				
				case PlayerState.AIRBORNE: //AIRBORNE
					ChangeLegState(LegState.JUMP);
					Physics.IgnoreLayerCollision(8,9,false); //Stop ignoring collisions between Player and Midground
					actualSquish = 1f;
					GetComponent<Rigidbody>().isKinematic = false;
					cameraScriptRef.SetZoom(false);
					currentState = PlayerState.AIRBORNE;
					break;
				
				case PlayerState.VULNERABLE: //VULNERABLE
					ChangeLegState(LegState.JUMP);
					Physics.IgnoreLayerCollision(8,9,false); //Stop ignoring collisions between Player and Midground
					actualSquish = 1f;
					GetComponent<Rigidbody>().isKinematic = false;
					cameraScriptRef.SetZoom(false);
					currentState = PlayerState.VULNERABLE;
					// Returns to AIRBORNE through CancelVulnerable after vulnerableTime seconds, 1
					// s.
					Invoke("CancelVulnerable",vulnerableTime);
					stunParticles.enableEmission = true;
					break;
				
				case PlayerState.DEAD: //Dead
					// Flags game over on the score component, makes the body dynamic and starts
					// the zap particles.
					pcScore.SetGameOver(true);
					ChangeLegState(LegState.JUMP);
					Physics.IgnoreLayerCollision(8,9,false); //Stop ignoring collisions between Player and Midground
					actualSquish = 1f;
					GetComponent<Rigidbody>().isKinematic = false;
					zapParticles.enableEmission = true;
					currentState = PlayerState.DEAD;
					break;
			}
		}
	}
	
	public void CancelVulnerable()
	{
		ChangeState(PlayerState.AIRBORNE);
	}
	
	//CURRENTLEGSTATE CONTROLLER
	//===============================================
	public void ChangeLegState(LegState newState)
	{
		// Same-state requests are skipped, so the 0.25 s crossfade is not restarted when the
		// update handlers request a leg state every step.
		if(newState != currentLegState)
		{
			switch(newState)
			{	
				case LegState.IDLE: // IDLE
					characterModel.GetComponent<Animation>().CrossFade("Idle",0.25f);
					currentLegState = LegState.IDLE;
					break;
					
				case LegState.JUMP: //JUMP
					characterModel.GetComponent<Animation>().CrossFade("Launch",0.25f);
					currentLegState = LegState.JUMP;
					break;
					
				case LegState.WALK:// WALK
					characterModel.GetComponent<Animation>().CrossFade("Walk",0.25f);
					currentLegState = LegState.WALK;
					break;
			}
		}
	}
	//PLAYER UPDATE WHILE GROUNDED
	//====================================================
	public void UpdateGrounded()
	{
		jumpIcon.SetActive(true);

		//If the user has touched the jump button, jump away!
		if(isJumping)
		{
			ChangeState(PlayerState.AIRBORNE);
			// ChangeState runs first so the body is dynamic before the impulse. Up (0,1,0) plus
			// input (1,0,0) normalizes to (0.707,0.707,0), then scales by 18.
			Vector3 jumpVector = (actualUp+inputVector).normalized;
			GetComponent<Rigidbody>().AddForce(jumpVector*jumpForce,ForceMode.Impulse);
			return;
		}
		//Otherwise find forward and backward bits
		
		Vector3 pushVectorForward = Quaternion.Euler(0,0,-90)*actualUp; //Left
		Debug.DrawRay(actualPosition,pushVectorForward,Color.red);
		
		// Input along the tangent is doubled and clamped to [-1,1], so half deflection already
		// gives full speed: a dot of 0.3 gives 0.6, and a dot of 0.7 gives 1.
		float inputValue = Vector3.Dot(pushVectorForward,inputVector);
		inputValue *= 2;
		if(inputValue > 1)
			inputValue = 1;
		if(inputValue < -1)
			inputValue = -1;
		
		// Values below 0.05 count as no input, so small stick noise does not start the walk cycle.
		if(Mathf.Abs(inputValue) > 0.05f)
			ChangeLegState(LegState.WALK);
		else
			ChangeLegState(LegState.IDLE);
			
		int raycastMask = 1<<8 | 1<<12;
		
		Vector3 targetPosition = pushVectorForward*inputValue*groundPushAmount*Time.deltaTime; //Main movement up
		
		// Moves the target along the tangent first; the rays below then set it back onto the
		// surface.
		actualPosition += targetPosition;
		
		//Figure out new ground position
		RaycastHit newHit = new RaycastHit();
		
		raycastMask = 1<<8;
		Vector3 targetUp = Vector3.zero;
		int totalHits = 0;
		Vector3 worldHitPoint = actualPosition - groundedHeight*actualUp;

		// Three rays of length 0.7 point along -actualUp from 0.3 behind, at, and 0.3 ahead of the
		// target. The normals of those that hit are averaged into the new up, so corners blend
		// gradually.
		if(Physics.Raycast(actualPosition-1*pushVectorForward*0.3f,-actualUp,out newHit,(groundedHeight*2),raycastMask))
		{
			targetUp += newHit.normal;
			totalHits++;
		}
		
		if(Physics.Raycast(actualPosition,-actualUp,out newHit,(groundedHeight*2),raycastMask))
		{
			// Only the centre ray sets the contact point. If it misses, the point stays 0.35 below
			// the target along the old up.
			worldHitPoint = newHit.point;
			targetUp += newHit.normal;
			totalHits++;
		}
		
		if(Physics.Raycast(actualPosition+pushVectorForward*0.3f,-actualUp,out newHit,(groundedHeight*2),raycastMask))
		{
			targetUp += newHit.normal;
			totalHits++;
		}
		
		if(totalHits > 0) {
			targetUp /= totalHits;
			actualUp = targetUp; 

			// Places the target 0.35 above the contact along the averaged normal, and the
			// transform closes a quarter of the gap.
			actualPosition = worldHitPoint + (targetUp*groundedHeight);
			transform.position += (actualPosition - transform.position)*.25f;
		} else {
			// No ray hit, so the surface has ended and the player drops into AIRBORNE.
			ChangeState(PlayerState.AIRBORNE);
		}
	}
	//PLAYER UPDATE WHILE AIRBORNE
	//=========================================================================
	public void UpdateAirborne()
	{
		jumpIcon.SetActive(false);

		// Physics moves the body while airborne, so the target is resynced from the transform.
		actualPosition = transform.position;
		RaycastHit newHit = new RaycastHit();
		int raycastMask = 0;
		// Landing is checked only while jump is not held, so holding jump keeps the player off
		// surfaces.
		if(!isJumping)
		{
			Vector3 interpDirection = actualUp.normalized;
			// Rays fan out from actualUp in 30-degree steps about z; the first hit within 0.7
			// takes that normal as up and grounds the player.
			float anglePer = 360f/airborneHitChecks;
			raycastMask = 1<<8;
			for(int i= 0; i< airborneHitChecks; i++)
			{
				if(Physics.Raycast(actualPosition,interpDirection,out newHit,groundCheckDist,raycastMask))
				{
					Debug.DrawRay(actualPosition,interpDirection,Color.green);
					actualUp = newHit.normal;
					ChangeState(PlayerState.GROUNDED);
					return;
				}
				else
				{
					Debug.DrawRay(actualPosition,interpDirection,Color.red);
					interpDirection = Quaternion.Euler(0,0,anglePer)*interpDirection;
				}
			}
		}
		GetComponent<Rigidbody>().AddForce(inputVector*airPushAmount*Time.deltaTime,ForceMode.Impulse);
		// Above 8 units/s, 10 * deltaTime is taken off the speed along the velocity each step, for
		// example 0.2 at a 0.02 s step.
		if(GetComponent<Rigidbody>().velocity.magnitude > maxAirSpeed)
		{
			GetComponent<Rigidbody>().velocity -= GetComponent<Rigidbody>().velocity.normalized*(jumpForce - maxAirSpeed)*Time.deltaTime; //jumpForce - maxAirSpeed
		}
		
		Vector3 up = Vector3.zero;
		// With little input the player faces its flight path, otherwise it faces the stick
		// direction.
		if(inputVector.magnitude < 0.25)
			up = GetComponent<Rigidbody>().velocity;
		else
			up = inputVector;	
			
		RaycastHit desiredUpdateHit = new RaycastHit();
						
		// While jump is held the mask is still 0, so this ray matches no layer and up follows
		// input alone.
		if(Physics.Raycast(actualPosition,up,out desiredUpdateHit,groundOrientDist,raycastMask))
		{
			actualUp = desiredUpdateHit.normal;
			ChangeLegState(LegState.IDLE);
		}
		else if(Mathf.Abs(inputVector.magnitude) > 0.1)
		{
			actualUp = inputVector;
			ChangeLegState(LegState.JUMP);
		} 
	}
	
	//PLAYERUPDATEWHILEVULNERABLE
	//=========================================================================
	public void UpdateVulnerable()
	{

		// Uses the same steering and facing as airborne but has no landing check, so the player
		// stays off the ground until the timer ends. Rays start from actualPosition, which this
		// method does not refresh.
		RaycastHit desiredUpdateHit = new RaycastHit();
		
		int raycastMask = 1<<8; //Stop me from going our the ground, thing

		GetComponent<Rigidbody>().AddForce(inputVector*airPushAmount*Time.deltaTime,ForceMode.Impulse);
		if(GetComponent<Rigidbody>().velocity.magnitude > maxAirSpeed)
		{
			GetComponent<Rigidbody>().velocity -= GetComponent<Rigidbody>().velocity.normalized*(jumpForce - maxAirSpeed)*Time.deltaTime; //jumpForce - maxAirSpeed
		}
		
		Vector3 up = Vector3.zero;
		if(inputVector.magnitude < 0.25)
			up = GetComponent<Rigidbody>().velocity;
		else
			up = inputVector;		
			
		if(Physics.Raycast(actualPosition,up,out desiredUpdateHit,groundOrientDist,raycastMask))
		{
			actualUp = desiredUpdateHit.normal;
			ChangeLegState(LegState.IDLE);
		}
		else if(Mathf.Abs(inputVector.magnitude) > 0.1)
		{
			actualUp = inputVector;
			ChangeLegState(LegState.JUMP);
		} 
	}
	//RECEIVE CONTROL INPUTS
	//=======================================================================
	public void UpdateInput()
	{	
		//Calculate input vector
		inputVector = new Vector2(Input.GetAxis("Horizontal"),Input.GetAxis("Vertical"));
		// Keyboard axes and the touch stick are summed, then capped to length 1, so both at full
		// deflection still give unit input.
		inputVector += (Vector3)TouchInput.GetStick("Left");
		//Limit to magnitude of 1
		
		if(inputVector.magnitude > 1)
			inputVector.Normalize();
		
		Debug.DrawRay(actualPosition,inputVector*2,Color.cyan); //Render Debug Ray
		//Get jumpKey
		isJumping = TouchInput.IsTouching("Right");
	}
}
