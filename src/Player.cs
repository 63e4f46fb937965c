/*
 * Drives a scooter-riding character through a level. Start picks the character model from saved
 * data, re-parents the wheels and effects under it and freezes every child rigidbody, then
 * LevelStart releases them and sets state to 1. The integer state gates the rest: 0 before play
 * and while being revived, 1 playing, 2 wiped out, 3 finished. FixedUpdate turns the public input
 * flags into wheel torque, air rotation and effects in state 1, and locks the wheels in states 2
 * and 3. Wheel events keep wheelsOnGround as a contact counter for jumping, boosting and landing,
 * while RestartLevel clears everything and replays LevelStart.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {

	// Visible in inspector
	public GameObject camzee;
	public GameObject skoo;
	public GameObject candee;
	public GameObject dirt;
	public GameObject frontDirt;
	public GameObject fireBoost;
	public GameObject glowy;
	public GameObject bottomBlock;
	public GameObject levelObjects;
	public GameObject scooterRag;
	public GameObject scooterRigidbody;
	public Trail trail;
	/// <summary>
	/// Input flags read every FixedUpdate; ResetLevel clears all six, BringBackToLife clears all
	/// but glow.
	/// </summary>
	[HideInInspector] public bool accelerate = false;
	[HideInInspector] public bool brake = false;
	[HideInInspector] public bool leanForward = false;
	[HideInInspector] public bool leanBack = false;
	[HideInInspector] public bool boost = false;
	[HideInInspector] public bool glow = false;
		
	// Private
	GameUI ui;
	private GameObject player;
	private GameObject scooter;
	List<GameObject> scooterWheels;
	/// <summary>
	/// 0 = not yet playing or reviving, 1 = playing, 2 = wiped out, 3 = level finished; powerups
	/// and handlers check it before acting.
	/// </summary>
	private int state;
	/// <summary>
	/// Both intensities run 0 to 1 in play and are multiplied by accelerateMax and brakeMax in
	/// FixedUpdate; states 2 and 3 set brakeIntensity to 2 for a brake torque of 100.
	/// </summary>
	private float accelerateIntensity;
	private float brakeIntensity;
	/// <summary>
	/// Raised and lowered by wheel events, clamped at 0 so extra off-ground events cannot make it
	/// negative.
	/// </summary>
	private int wheelsOnGround;
	private WheelCollider[] wheels;
	private SmoothFollow cam;
	private ParticleSystem[] boostParticles;
	private Vector3 originalScooterRagPos;
	private Quaternion originalScooterRagRot;
	/// <summary>
	/// While true, FixedUpdate copies the scooterRigidbody pose onto scooterRag each step.
	/// </summary>
	private bool scooterRagdoll = false;
	private LayerMask ignoreLayer;
	/// <summary>
	/// Set when a wheel touches down and fewer than 4 contacts are counted, cleared when a touch
	/// brings the count to 4 or more; while set, FixedUpdate calls StabilizeLanding.
	/// </summary>
	private bool landing;
	private float boostTime = 4.0f;
	private float accelerateMax = 20.0f;
	private float brakeMax = 50.0f;
	private float jumpAmount = 350.0f;
	private int defaultWheelMass = 5;
	private bool stabilise = true;
	float vel;
	/// <summary>
	/// Counts consecutive airborne physics steps; reset to 0 whenever a wheel is on the ground.
	/// </summary>
	float air = 0.0f;

	void Start() {

		// Set the default LayerMask
		ignoreLayer = 1;
		
		// Select the character
		camzee.SetActive(false);
		candee.SetActive(false);
		skoo.SetActive(false);
		// Only these three keys set player; all three models are hidden first and only the chosen
		// one is shown again.
		switch(SaveData.GetCharacter()) {
			case "_CAMZEE":
				player = camzee;
				break;
			case "_CANDEE":
				player = candee;
				break;
			case "_SKOO":
				player = skoo;
				break;
		}
		player.SetActive(true);
		
		// Scooter wheels
		scooter = player.transform.Find("SCOOTER_BASE").gameObject;
		scooterWheels = new List<GameObject>();
		scooterWheels.Add(Functions.FindGameObject(scooter, "SCOOTER_WHEEL_001"));
		scooterWheels.Add(Functions.FindGameObject(scooter, "SCOOTER_WHEEL_002"));
		
		// Set the ragdoll scooter skin
		foreach(Renderer r in scooterRag.GetComponentsInChildren<Renderer>()) {
			if(r.gameObject.name != "SCOOTER_ROCKETS") {
				// Gives every ragdoll part except SCOOTER_ROCKETS the same texture as the ridden
				// scooter.
				r.material.mainTexture = scooter.renderer.material.mainTexture;
			}
		}
		
		// Set various things
		Physics.gravity = new Vector3(0, -70, 0);
		wheels = GetComponentsInChildren<WheelCollider>();
		foreach(WheelCollider w in wheels) {
			Wheel wheel = w.gameObject.GetComponent<Wheel>();
			wheel.WheelOffGround += HandleWheelOffGround;
			wheel.WheelOnGround += HandleWheelOnGround;
			// Wheels move under the chosen character so they travel with its rigidbody.
			wheel.transform.parent = player.transform;
			w.rigidbody.drag = 0.3f;
			w.rigidbody.angularDrag = 0.2f;
			w.suspensionDistance = 1;
			w.mass = 1;
		}
		// Lowering the centre of mass 2 units under the rider makes the rig harder to tip over.
		player.rigidbody.centerOfMass = new Vector3(0, -2, 0);
		
		// We want to keep the player's rigidbody kinematic, and only play with the child rigidbodies
		foreach(Rigidbody r in GetComponentsInChildren<Rigidbody>()) {
			r.isKinematic = true;
		}
		
		// Store the original scooter position and rotation
		originalScooterRagPos = scooterRag.transform.position;
		originalScooterRagRot = scooterRag.transform.rotation;
		
		// Camera
		cam = Camera.main.GetComponent<SmoothFollow>();
		cam.target = player.transform;
		
		// UI
		ui = GameObject.Find("UI Root").GetComponent<GameUI>();
		// Initialise UI elements for this player
		ui.player = this;
		
		// Play the game
		dirt.transform.parent = player.transform;
		fireBoost.transform.parent = player.transform;
		frontDirt.transform.parent = player.transform;
		bottomBlock.transform.parent = player.transform;
		glowy.transform.parent = player.transform;
		trail.transform.parent = player.transform;
		
		// Disable re-usable effects
		Effects.Deactivate(dirt);
		Effects.Deactivate(frontDirt);
		Effects.Deactivate(fireBoost);
		Effects.Deactivate(glowy);

		// Adjust some animation speeds
		player.animation["Brake"].speed = 3.0f;
		player.animation["HardBrake"].speed = 2.0f;
		player.animation["StartAnim"].speed = 2.0f;
		player.animation["FlyJump"].speed = 2.0f;
		player.animation["Boosters"].speed = 2.0f;
		player.animation["Dead"].speed = 1.5f;
		player.animation["Jump"].speed = 1.5f;
		player.animation.CrossFade("StartPose");
		
		// This controls when the animal is launched when hitting the ground at the end
		player.GetComponent<CollisionDetect>().CharacterDead += HandleCharacterDead;
		
		// Determine whether we should be stabilising
		if(Application.loadedLevelName.Remove(Application.loadedLevelName.Length - 1, 1) == "SweetScene") {
			Debug.Log("disable stabilise");
			stabilise = false;
		}

		// Start the level
		StartCoroutine(LevelStart());
	}
	
	/// <summary>
	/// Gives 1.5 s of intro (0.5 s with music, then 1 s of StartAnim) before releasing the
	/// rigidbodies and entering play.
	/// </summary>
	IEnumerator LevelStart() {
		
		// Settings
		cam.SetOffset("default");
		SoundManager.StopAllSoundEffects();
		
		// A little delay
		ui.StartMusic();
		yield return new WaitForSeconds(0.5f);
		
		// Play the start animation and get the player ready
		player.animation.CrossFade("StartAnim");
		Functions.BroadcastToChildrenByTag("Boulders", "ResetObject");
		yield return new WaitForSeconds(1.0f);
		
		// Start the timer now that we have control
		ui.StartTimer();
		player.animation.CrossFade("Default");
		
		// Let these move now
		foreach(Rigidbody r in GetComponentsInChildren<Rigidbody>()) {
			// SCOOTER_RIGIDBODY stays kinematic here; it is only released in HandleCharacterDead.
			if(r.gameObject.name != "SCOOTER_RIGIDBODY") {
				r.isKinematic = false;
				r.WakeUp();
			}
		}
		
		// Play the level
		state = 1;
		player.animation["Dead"].speed = 1.5f;
		foreach(WheelCollider wheel in wheels) {
			// Undoes the mass of 100 that FixedUpdate sets on the wheels in states 2 and 3.
			wheel.rigidbody.mass = defaultWheelMass;
		}
	}
	
	// Handles level restart
	public void RestartLevel() {
		// Callable in any state; state keeps its old value until LevelStart sets it to 1 again.
		StartCoroutine(ResetLevel());
	}
	
	// Reset the level
	IEnumerator ResetLevel() {
		
		// Re-load the player at the start
		ui.FadeToBlack(true);
		yield return new WaitForSeconds(0.5f);
		// The rider is moved only after the 0.5 s fade to black has run.
		cam.target = player.transform;
		
		Functions.BroadcastToChildrenByTag("RocketBoost", "ResetObject");
		Functions.BroadcastToChildrenByTag("SkooBand", "ResetObject");
		
		// Reset the scooter and animated rider
		player.animation.Play("StartPose");
		// Zero local position and rotation put the rider back at its parent's origin.
		player.transform.localPosition = Vector3.zero;
		player.transform.localRotation = Quaternion.identity;
		// Shows the scooter renderers again, which HandleCharacterDead hides.
		foreach(Renderer r in scooter.GetComponentsInChildren<Renderer>()) {
			r.enabled = true;
		}
		// Everything stays frozen until LevelStart releases it, so nothing moves during the fade
		// back in.
		foreach(Rigidbody r in GetComponentsInChildren<Rigidbody>()) {
			r.isKinematic = true;
		}
		ResetRagdollScooter();
		
		// Reset everything
		accelerate = brake = leanBack = leanForward = boost = glow = false;
		// The contact counter restarts at 0 and is built up again by wheel events once the
		// rigidbodies move.
		accelerateIntensity = brakeIntensity = air = vel = wheelsOnGround = 0;
		trail.RemoveAllTrails();
		DeactivateEffects();
		yield return new WaitForSeconds(1.0f);
		ui.FadeToBlack(false);
		ui.ResetTimer();
		
		// Begin the level again
		StartCoroutine(LevelStart());
	}
	
	/// <summary>
	/// Places scooterRigidbody 5 units behind the ragdoll on z, matching the +5 that FixedUpdate
	/// adds back when mirroring its pose.
	/// </summary>
	private void ResetRagdollScooter() {
		scooterRagdoll = false;
		scooterRag.transform.position = originalScooterRagPos;
		scooterRag.transform.rotation = originalScooterRagRot;
		scooterRigidbody.transform.position = originalScooterRagPos - new Vector3(0, 0, 5);
		scooterRigidbody.transform.rotation = originalScooterRagRot;
	}
	
	/// <summary>
	/// Acts only in state 1, so repeated calls, such as from a snake that keeps its target, do
	/// nothing after the first.
	/// </summary>
	public void HandleCharacterDead() {
		if(state == 1) {
			state = 2;
			
			// Align with the ground
			foreach(Rigidbody r in player.GetComponentsInChildren<Rigidbody>()) {
				r.isKinematic = true;
			}
			RaycastHit hit;
			// Casts down from 2 above and 3 ahead on z. Vector3.Angle is unsigned, so the sign
			// comes from the normal's x: a normal 10 degrees off vertical with negative x gives a
			// pitch of -10.
			Vector3 RaycastPos = new Vector3(player.transform.position.x, player.transform.position.y + 2, player.transform.position.z + 3);
			if(Physics.Raycast(RaycastPos, -Vector3.up, out hit, Mathf.Infinity, ignoreLayer)) {
				float angle = Vector3.Angle(hit.normal, Vector3.up);
				if(hit.normal.x < 0) {
					angle *= -1;
				}
				player.transform.localEulerAngles = new Vector3(angle, 0, 0);
				player.transform.position = new Vector3(hit.point.x, hit.point.y + 0.5f, player.transform.position.z);
			}
			
			// Play out the animation
			player.animation.CrossFade("Dead");
			// Passing false leaves the glow effect and flag as they are.
			DeactivateEffects(false);
			ui.StopTimer();
			ui.Wipeout(true);
			foreach(Renderer r in scooter.GetComponentsInChildren<Renderer>()) {
				r.enabled = false;
			}
			// The physical scooter starts 5 units behind the hidden one on z and gets a 100
			// velocity change along its local right, then FixedUpdate mirrors it onto scooterRag.
			scooterRigidbody.transform.position = scooter.transform.position - new Vector3(0, 0, 5);
			scooterRigidbody.transform.rotation = scooter.transform.rotation;
			scooterRigidbody.rigidbody.isKinematic = false;
			scooterRigidbody.rigidbody.WakeUp();
			scooterRigidbody.rigidbody.AddRelativeForce(Vector3.right * 100.0f, ForceMode.VelocityChange);
			scooterRagdoll = true;
			SoundManager.PlaySoundEffect("Crash2");
			
			StartCoroutine(SoundManager.FadeOutMusic());
		}
	}
	
	/// <summary>
	/// Also accepts state 2, so reaching the finish after a wipeout still ends the level; state 3
	/// blocks repeat calls.
	/// </summary>
	public void HandleLevelFinished() {
		if(state == 1 || state == 2) {
			state = 3;
			
			DeactivateEffects();
			ui.StopTimer();
			
			// Play out the animation
			if(ui.LevelFinished(true)) {
				SoundManager.PlaySoundEffect("Cheer");
				cam.SetOffset("close");
				player.animation.CrossFade("Dance");
			}
			else {
				StartCoroutine(SoundManager.FadeOutMusic());
				SoundManager.PlaySoundEffect("Try Again");
				player.animation.CrossFade("Lose");
			}
		}
	}
	
	// How many wheels on the ground
	void HandleWheelOnGround(string n) {
		// landing is only re-evaluated here, not when wheels leave the ground.
		wheelsOnGround++;
		
		if(wheelsOnGround < 4) {
			landing = true;
		}
		else {
			landing = false;
		}
	}
	
	// How many wheels in the air
	void HandleWheelOffGround(string n) {
		wheelsOnGround--;
		if(wheelsOnGround < 0) {
			wheelsOnGround = 0;
		}
	}
	
	/// <summary>
	/// Only sets the flag; FixedUpdate shows glowy while it is true and DeactivateEffects with its
	/// default argument clears it.
	/// </summary>
	public bool Glow() {
		if(state == 1) {
			glow = true;
			SoundManager.PlaySoundEffect("Powerup - Glow");
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only revives from a wipeout; state 0 makes FixedUpdate skip both its play and locked-wheel
	/// branches until BringBackToLife sets state 1.
	/// </summary>
	public bool Life() {
		if(state == 2) {
			state = 0;
			SoundManager.PlaySoundEffect("Powerup - Extra Life");
			StartCoroutine(BringBackToLife());
			return true;
		}
		return false;
	}
	
	IEnumerator BringBackToLife() {
		
		// Re-enable scooter
		ui.Wipeout(false);
		ResetRagdollScooter();
		accelerate = brake = leanBack = leanForward = boost = false;
		accelerateIntensity = brakeIntensity = air = vel = 0;
		
		// Wait for the character to get up
		do {
			yield return null;
		} while(player.animation["Dead"].time < player.animation["Dead"].length && player.animation["Dead"].time > 0.01f);
		
		// Move stuff around
		foreach(Rigidbody r in GetComponentsInChildren<Rigidbody>()) {
			r.isKinematic = true;
		}
		cam.target = player.transform;
		// Playing Dead backwards from its last frame at -1.5 makes the rider get up.
		player.animation["Dead"].time = player.animation["Dead"].length;
		player.animation["Dead"].speed = -1.5f;
		player.animation.Play("Dead");
		bool startPosition = false;
		// This loop has no yield, so it runs in one frame. Each miss, or hit on something not
		// tagged Ground, moves the rider 100 back in x and 50 up and casts again until ground is
		// found.
		do {
			Vector3 RaycastPos = new Vector3(player.transform.position.x, player.transform.position.y + 5, player.transform.position.z + 3);
			RaycastHit hit;
			if(Physics.Raycast(RaycastPos, -Vector3.up, out hit, Mathf.Infinity, ignoreLayer)) {
				if(hit.collider.gameObject.tag == "Ground") {
					float angle = Vector3.Angle(hit.normal, Vector3.up);
					if(hit.normal.x < 0) {
						angle *= -1;
					}
					player.transform.localEulerAngles = new Vector3(angle, 0, 0);
					player.transform.position = new Vector3(hit.point.x, hit.point.y + 0.5f, player.transform.position.z);
					startPosition = true;
				}
				else {
					player.transform.localRotation = Quaternion.identity;
					player.transform.position = new Vector3(player.transform.position.x - 100, player.transform.position.y + 50, player.transform.position.z);
				}
			}
			else {
				player.transform.localRotation = Quaternion.identity;
				player.transform.position = new Vector3(player.transform.position.x - 100, player.transform.position.y + 50, player.transform.position.z);
			}
		} while(!startPosition);
		// Waits half the reversed clip's length before showing the scooter, then 0.5 s more before
		// play resumes.
		yield return new WaitForSeconds(player.animation["Dead"].length / 2.0f);
		foreach(Renderer r in scooter.GetComponentsInChildren<Renderer>()) {
			r.enabled = true;
		}
		yield return new WaitForSeconds(0.5f);
		state = 1;
		ui.StartMusic();
		
		// Let these move now
		foreach(Rigidbody r in GetComponentsInChildren<Rigidbody>()) {
			if(r.gameObject.name != "SCOOTER_RIGIDBODY") {
				r.isKinematic = false;
				r.WakeUp();
			}
		}
		
		// Restore certain settings
		foreach(WheelCollider wheel in wheels) {
			wheel.rigidbody.mass = defaultWheelMass;
		}
		player.animation["Dead"].speed = 1.5f;
		player.animation["Dead"].time = 0;
		ui.StartTimer();
	}
	
	/// <summary>
	/// Impulse is (0, 0, 1000) in the air and (0, -1000, 1000) with any wheel down. Restarting
	/// BoostActive by name makes each pickup give a fresh 4 s of boost.
	/// </summary>
	public bool RocketBoost() {
		if(state == 1) {
			Vector3 boostForce = Vector3.forward;
			if(wheelsOnGround > 0) {
				boostForce += Vector3.down;
			}
			boostForce *= 1000.0f;
			player.rigidbody.AddForce(boostForce, ForceMode.VelocityChange);
			boost = true;
			StopCoroutine("BoostActive");
			StartCoroutine("BoostActive");
			SoundManager.PlaySoundEffect("Powerup - Rocket");
			return true;
		}
		return false;
	}
	
	public IEnumerator BoostActive() {
		yield return new WaitForSeconds(boostTime);
		boost = false;
	}
	
	/// <summary>
	/// The parameter hides the glow field, hence this.glow below.
	/// </summary>
	void DeactivateEffects(bool glow = true) {
		Effects.Deactivate(fireBoost);
		Effects.Deactivate(dirt);
		Effects.Deactivate(frontDirt);
		boost = false;
		if(glow) {
			Effects.Deactivate(glowy);
			this.glow = false;
		}
	}
	
	public void Jump() {
		// Only while playing with at least one wheel down; 350 velocity change along the rider's
		// local up.
		if(state == 1 && wheelsOnGround > 0) {
			player.rigidbody.AddRelativeForce(new Vector3(0, jumpAmount, 0), ForceMode.VelocityChange);
			player.animation.CrossFade("Jump");
		}
	}
	
	void FixedUpdate() {
		if(state == 1) {
			
			// Updates
			vel = player.rigidbody.velocity.x;
			if(wheelsOnGround > 0) {
				
				// On the ground state
				air = 0;
				
				// Accelerator or brake
				if(brake) {
					// The brake animation is picked only on the first braking step, while
					// intensity is under 0.1. At 0.1 per step braking reaches full after 10 steps;
					// acceleration at 0.2 reaches full after 5.
					if(brakeIntensity < 0.1f) {
						if(vel < 32) {
							player.animation.CrossFade("Brake");
						}
						else {
							player.animation.CrossFade("HardBrake");
						}
					}
					brakeIntensity += 0.1f;
				}
				else if(accelerate) {
					accelerateIntensity += 0.2f;
					player.animation.CrossFade("Scoot");
					// Scoot plays faster with speed: vel 25 gives 1 + 25/50 = 1.5.
					player.animation["Scoot"].speed = 1 + (vel / 50);
					if(vel > 40) {
						player.animation.CrossFade("FastScoot");
					}
				}
				else {
					// Releasing both controls drops both intensities to 0 at once rather than
					// ramping down.
					brakeIntensity = 0;
					accelerateIntensity = 0;
					player.animation["Scoot"].speed = 1;
					if(!player.animation.IsPlaying("Jump")) {
						player.animation.CrossFade("Default");
					}
				}
				if(accelerateIntensity > 1.0f) {
					accelerateIntensity = 1.0f;
				}
				if(brakeIntensity > 1.0f) {
					brakeIntensity = 1.0f;
				}
				
				// Dirt
				if(vel > 20) {
					Effects.Activate(dirt);
				}
				else {
					Effects.Deactivate(dirt);
				}
				
				// Front dirt
				if(player.animation["HardBrake"].enabled && vel > 10) {
					Effects.Activate(frontDirt);
				}
				else {
					Effects.Deactivate(frontDirt);
				}
			}
			else {
				
				// Stop effects
				Effects.Deactivate(dirt);
				Effects.Deactivate(frontDirt);
				
				// In the air
				air++;
				brakeIntensity = accelerateIntensity = 0;
				
				// Play the flying jump animation
				if(air > 14) {
					player.animation.CrossFade("FlyJump");
				}
				
				// Rotation
				if(leanForward) {
					player.rigidbody.angularDrag = 0.2f;
					player.rigidbody.AddRelativeTorque(Vector3.right * 750.0f);
				}
				else if(leanBack) {
					player.rigidbody.angularDrag = 0.2f;
					player.rigidbody.AddRelativeTorque(Vector3.left * 750.0f);
				}
				else {
					player.rigidbody.angularDrag = 10.0f;
					
					// Automatic rotation
					if(stabilise) {
						// Predicts the up vector after rotating by the angular speed in degrees
						// times 0.1 about the spin axis, then torques it toward world up scaled by
						// strength squared. Boost doubles both numbers, so the 0.1 ratio holds and
						// only the scale rises from 2500 to 10000. Example: 2 rad/s is about
						// 114.6, so the prediction looks about 11.5 degrees ahead.
						float targetAngularDisplacement = 5.0f;
						float strength = 50.0f;
						if(boost) {
							strength *= 2.0f;
							targetAngularDisplacement *= 2.0f;
						}
						var displacementAxis = player.rigidbody.angularVelocity;
						var systemDisplacement = player.rigidbody.angularVelocity.magnitude * Mathf.Rad2Deg;
						var predictedUp = Quaternion.AngleAxis
						(
							systemDisplacement * targetAngularDisplacement / strength,
		 					displacementAxis
						) * player.transform.up;
						var torqueVector = Vector3.Cross(predictedUp, Vector3.up);
						player.rigidbody.AddTorque(torqueVector * strength * strength);
					}
				}
			}
			
			// Boost
			if(boost) {
				
				// Animation
				if(!player.animation.IsPlaying("Jump")) {
					player.animation.CrossFade("Boosters");
				}
				
				// Boosters
				Effects.Activate(fireBoost);
				// Boost holds full accelerator and adds 700 continuous local forward force,
				// whether grounded or not.
				accelerateIntensity = 1.0f;
				player.rigidbody.AddRelativeForce(Vector3.forward * 700.0f);
				
				// Extra rotation while boosting
				if(leanForward || leanBack) {
					// 850 is added on top of the 750 lean torque when also airborne.
					player.rigidbody.AddRelativeTorque((leanForward ? Vector3.right : Vector3.left) * 850.0f);
				}
			}
			else {
				Effects.Deactivate(fireBoost);
			}
			
			// Glow
			if(glow) {
				Effects.Activate(glowy);
			}
			else {
				Effects.Deactivate(glowy);
			}
			
			// Landing
			if(landing) {
				StabilizeLanding();
			}
		}
		else if(state == 2 || state == 3) {
			
			// Stop scooter
			foreach(WheelCollider wheel in wheels) {
				// Heavy wheels and brakeIntensity 2 (brake torque 100) stop the scooter after a
				// wipeout or finish.
				wheel.rigidbody.mass = 100;
			}
			brakeIntensity = 2.0f;
		}
		
		// Scooter wheels
		foreach(GameObject o in scooterWheels) {
			o.transform.localEulerAngles = new Vector3(o.transform.localEulerAngles.x, o.transform.localEulerAngles.y, o.transform.localEulerAngles.z + (player.rigidbody.velocity.x * 1.5f));
		}

		// Change wheel torque, based on what wheels are touching the ground
		foreach(WheelCollider wheel in wheels) {
			// Motor torque is written only with more than two contacts and only to FrontWheel and
			// FrontWheel2; otherwise it keeps its last value. Full accelerator gives 20.
			if(wheelsOnGround > 2) {
				if(wheel.gameObject.name == "FrontWheel" || wheel.gameObject.name == "FrontWheel2") {
					wheel.motorTorque = accelerateIntensity * accelerateMax;
				}
			}
			// Every wheel gets brakeIntensity times 50, so full braking is 50.
			wheel.brakeTorque = brakeIntensity * brakeMax;
		}
		
		// If we are in a ragdoll state for the board, move the board
		if(scooterRagdoll) {
			// The +5 on z undoes the -5 offset given to scooterRigidbody.
			scooterRag.transform.position = scooterRigidbody.transform.position + new Vector3(0, 0, 5);
			scooterRag.transform.rotation = scooterRigidbody.transform.rotation;
		}
	}
	
	// This handles the wheels in the air when landing
	private void StabilizeLanding() {
		foreach(WheelCollider w in wheels) {
			if(w.name == "FrontWheel" || w.name == "RearWheel") {
				Vector3 RaycastPos = new Vector3(w.transform.position.x, w.transform.position.y + 2, w.transform.position.z);
				RaycastHit hit;
				if(Physics.Raycast(RaycastPos, -Vector3.up, out hit, 20.0f, ignoreLayer)) {
					float f = hit.distance * 20.0f;
					w.rigidbody.AddForce(-w.transform.up * f);
				}
			}
		}
	}
}
