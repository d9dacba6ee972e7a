/*
 * Drives a player cube on a tile grid: it rolls one tile per move about a bottom edge, and can
 * also shoot, fall, be pushed by water, glide over ice, teleport and finish a level. Update reads
 * pointer input, advances any water slide, then runs the handler for the current boxState, and
 * each handler hands control on by setting boxState. Tiles are found by a one-unit downward
 * raycast that only hits layer 8, and currentTile keeps the last tile found so that its tag
 * decides what follows a landing. A water slide is tracked by the isSliding flag rather than a
 * state, so it can run during a roll. Teleport and win both parent the box under spawned dummy
 * objects, which TeleportMove and TeleportComplete later move and remove.
 */
using UnityEngine;

[System.Serializable]
public class BoxController : MonoBehaviour
{
	
	// This is our state.  It is for the state machine.
	private BoxState boxState = BoxState.IDLE;
	
	/// <summary>
	/// Copied from boxState at the start of every Update, so it shows the state as it was when the
	/// frame began, not any change made later in that frame.
	/// </summary>
	public BoxState publicState = BoxState.IDLE;
	
			// This point is what we'll rotate around.
		private Vector3 rotatePoint;
		
		// This vector points along the line formed by the rotate point and the axis we'll rotate around.
		private Vector3 rotateAxis;
		
		// In degrees per second.
		private float defaultRotateSpeed = 270;
		
		// We use this to keep track of the period of time we've been moving.
		private float rotatePhase = 0;
		
		/// <summary>
		/// Goes from 0 to 1 over shootDuration seconds.
		/// </summary>
		private float shootPhase = 0;
		private float shootDuration = .75f;
		
		private int blockVolumeLayer = 8;
		
		/// <summary>
		/// Built in the constructor as 1 &lt;&lt; 8 = 256, so every raycast here ignores all layers
		/// but 8.
		/// </summary>
		private int layerMask;
		
		private float gravityForce = 9.8f;
		
		/// <summary>
		/// Units per second, set back to 0 before each fall starts.
		/// </summary>
		private float fallVelocity = 0;
		
		private bool wasHit = false;
		
		private Vector3 moveDirection;
		
		public GameObject projectileSpawnPoint;
		public GameObject projectilePrefab;
		
		public GameObject slipFxPrefab;
		public GameObject splashFxPrefab;
		
		
		public bool allowTouchInput = true;
		/// <summary>
		/// Both limits are fractions of screen height: on a 1000-pixel-high screen a swipe starts
		/// after 25 pixels of drag and the origin is dragged along past 75.
		/// </summary>
		private float minSwipeDistance = .025f;
		private float maxSwipeDistance = .075f;
		private bool isSwiping = false;
		
		private bool isTapping = false;
		
		
		
		private Vector3 clickStart;
		private Vector3 swipeVector;
		
		private Vector3 swipeMoveVector;
		
		public GameObject winDummy;
		public GameObject teleportDummy;
		public GameObject[] flaps;
		public GameObject boxOpenObject;
		public GameObject boxClosedObject;
		
		private GameObject currentTile = null;
		
		private AudioClip[] moveSounds;
		private AudioClip[] shootSounds;
		private AudioSource audio1;
		private AudioSource audio2;
		private AudioSource audio3;
		public GameObject iceFx;
		private GameObject iceFxRef = null;
		
		/// <summary>
		/// A release within 0.2 seconds of this time can count as a tap.
		/// </summary>
		private float touchDownTime = 0;
		public bool touchGuiEnabled = false;
		public Texture joystickTexture;
		private float joystickBGSize = .05f;
		
		private float rotateSpeed;
		
		private bool slipperyMove = false;
		
		private float swipeMultiplier = 200;
		
		private float previousMovePhaseSmoothed = 0;
		
		private bool projectileFired = false;
		
		private bool isSliding = false;
		
		/// <summary>
		/// Goes from 0 to 1 over slideDuration seconds, eased in SlideUpdate.
		/// </summary>
		private float slidePhase = 0;
		private float slideDuration = .5f;
		
		private Vector3 slideDirection;
		
		/// <summary>
		/// Fraction of the current tile crossed on ice, gaining iceSpeed tiles per second.
		/// </summary>
		private float icePhase = 0;
		private float iceSpeed = 4;
		
		private Vector3 iceDirection;
		
		private float telePhase = 0;
		private float teleDuration = .5f;
		
		/// <summary>
		/// Eased point between teleStart and teleEnd, recomputed each TELEPORT frame; this class
		/// never moves the transform with it.
		/// </summary>
		public Vector3 telePosition;
		
		private Vector3 teleStart;
		private Vector3 teleEnd;
		private Vector3 teleVector;
		
		private GameObject teleParent;
		private GameObject teleGrandParent;
		
		public BoxController ()
		{
				layerMask = 1 << blockVolumeLayer;
		}

		// Use this for initialization
		public virtual void Start ()
		{
				RaycastHit hit = new RaycastHit();
		
				if (Physics.Raycast(transform.position, Vector3.down, out hit, 1, layerMask)) {
					currentTile = hit.collider.gameObject;
				}
				
				boxOpenObject.SetActive(false);
				boxClosedObject.SetActive(true);
				
				Component[] foundAudioSources = this.GetComponents(typeof(AudioSource));
				
				audio1 = (AudioSource) foundAudioSources[0];
				audio2 = (AudioSource) foundAudioSources[1];
				audio3 = (AudioSource) foundAudioSources[2];
				
				var counter = 0;
				var foundClips = Resources.LoadAll("Sound/Movement", typeof(AudioClip));
				moveSounds = new AudioClip[foundClips.Length];
				
				// loop through all of our sound clips and store them in an audioclip array
				for (counter = 0; counter < foundClips.Length; counter++) {
					moveSounds[counter] = (AudioClip) foundClips[counter];
				}
				
				foundClips = Resources.LoadAll("Sound/Shooting", typeof(AudioClip));
				shootSounds = new AudioClip[foundClips.Length];
				
				// loop through all of our sound clips and store them in an audioclip array
				for (counter = 0; counter < foundClips.Length; counter++) {
					shootSounds[counter] = (AudioClip) foundClips[counter];
				}
		}
		
		// Update is called once per frame
		public virtual void Update ()
		{
			publicState = boxState;
			
			if (allowTouchInput) {
				TouchUpdate();
			}
			
			if (isSliding) {
				SlideUpdate();
			}
			
			
			switch (boxState) {
				case BoxState.IDLE:
					IdleUpdate();
					break;
				case BoxState.MOVING:
					MoveUpdate();
					break;
				case BoxState.SHOOTING:
					ShootUpdate();
					break;
				case BoxState.FALLING:
					FallUpdate();
					break;
				case BoxState.ICESLIDE:
					IceUpdate();
					break;
				case BoxState.TELEPORT:
					TeleportUpdate();
					break;
				case BoxState.SLEEP:
					SleepUpdate();
					break;
			}
		}
		
		public virtual void SleepUpdate() {
			// do nothing
		}
		
		public virtual void TouchUpdate() {
			// Cleared every frame, so a tap lasts only for the frame of the release.
			isTapping = false;
			
			if (Input.GetMouseButtonDown(0)) {
				clickStart = Input.mousePosition;
				
				isSwiping = false;
				swipeVector = Vector3.zero;
				
				touchDownTime = Time.time;
			}
			else if (Input.GetMouseButton(0)) {
				// Both axes are divided by screen height, so a 50-pixel drag right on a 1000-pixel
				// screen gives x = 0.05, above the 0.025 swipe threshold.
				swipeVector = Input.mousePosition - clickStart;
				swipeVector.x = swipeVector.x / Screen.height;
				swipeVector.y = swipeVector.y / Screen.height;
				
				if (swipeVector.magnitude > minSwipeDistance) {
					isSwiping = true;
				} else {
					isSwiping = false;
				}
				
				if (swipeVector.magnitude > maxSwipeDistance) {
					// Pulls the origin to within the maximum of the pointer, so a drag of 0.1
					// heights leaves it 0.075 heights behind and reversing takes only a short
					// drag.
					clickStart = Input.mousePosition - swipeVector.normalized * Screen.height * maxSwipeDistance;
				}
				
				swipeMoveVector.x = Vector3.Dot(swipeVector.normalized, new Vector3(1, 1, 0).normalized);
				swipeMoveVector.z = Vector3.Dot(swipeVector.normalized, new Vector3(-1, 1, 0).normalized);
				return;
			}
			else if (Input.GetMouseButtonUp(0)) {
				// A release while delta time is zero, such as while time is stopped, never counts
				// as a tap.
				if (Time.deltaTime != 0) {
					if (!isSwiping) {
						if (Time.time - touchDownTime < .2f) {
							
							// Mouse y is measured from the bottom, so releases in the top fifth of
							// the screen (say y = 900 of 1000) are not taps.
							if (Input.mousePosition.y / Screen.height < .8f) {
								isTapping = true;
							}
						}
					}
				}
				
				isSwiping = false;
			}
			
		}
		
		/// <summary>
		/// Draws an on-screen joystick while swiping: a base centred on the drag origin and a knob
		/// at 45 percent of its size.
		/// </summary>
		public virtual void OnGUI() {
			if (touchGuiEnabled) {
				if (isSwiping) {
						// On a 1000-pixel-high screen the base is 50 pixels across with a 25-pixel
						// radius.
						joystickBGSize = minSwipeDistance * 2;
					
						var targetSize = Screen.height * joystickBGSize;
						var targetRadius = .5f * targetSize;
					
						// GUI rectangles measure y from the top while mouse positions measure it
						// from the bottom, hence Screen.height minus y.
						GUI.DrawTexture(new Rect(clickStart.x - targetRadius, Screen.height - clickStart.y - targetRadius, targetSize, targetSize), joystickTexture, ScaleMode.ScaleToFit, true, 0);
						
						Vector2 swipeVectorGUI = Input.mousePosition - clickStart;
						// The division here and the multiplication below cancel, so the knob's
						// centre sits exactly on the pointer.
						swipeVectorGUI /= targetRadius;
						
						GUI.DrawTexture(new Rect(clickStart.x - .45f * targetRadius + swipeVectorGUI.x * targetRadius, Screen.height - clickStart.y - .45f * targetRadius - swipeVectorGUI.y * targetRadius, .45f * targetSize, .45f * targetSize), joystickTexture, ScaleMode.ScaleToFit, true, 0);
				}
			}
		}
		
		/// <summary>
		/// Checks run in a fixed priority and only the first match acts: falling, goal, shooting,
		/// then up, right, down and left.
		/// </summary>
		public virtual void IdleUpdate() {
			if (!isSliding) {
				// Snapping is skipped during a water slide, which leaves the box between tiles.
				RoundPosition();
			}
			
			RaycastHit hit = new RaycastHit();
		
				if (!Physics.Raycast(transform.position, Vector3.down, out hit, 1, layerMask)) {
					if (!isSliding) {
					fallVelocity = 0;
					
					boxState = BoxState.FALLING;
					}
				} else if (hit.collider != null && hit.collider.tag == "Goal") {
						boxState = BoxState.SLEEP;
						PlayWinAnimation();
				} else if (Input.GetKey(KeyCode.Space) || isTapping) {
					Shoot();
				} else if (Input.GetKey("up") || Input.GetKey("w") || isSwiping && !(swipeVector.x >= 0) && !(swipeVector.y <= 0)) {
					TryMove(new Vector3(0, 0, 1));
				} else if (Input.GetKey("right") || Input.GetKey("d") || isSwiping && !(swipeVector.x <= 0) && !(swipeVector.y <= 0)) {
					TryMove(new Vector3(1, 0, 0));
				} else if (Input.GetKey("down") || Input.GetKey("s") || isSwiping && !(swipeVector.x <= 0) && !(swipeVector.y >= 0)) {
					TryMove(new Vector3(0, 0, -1));
				} else if (Input.GetKey("left") || Input.GetKey("a") || isSwiping && !(swipeVector.x >= 0) && !(swipeVector.y >= 0)) {
					TryMove(new Vector3(-1, 0, 0));
				}
		}
		
		/// <summary>
		/// Returns false without touching any state when the move is blocked.
		/// </summary>
		public virtual bool TryMove(Vector3 direction) {
			direction.Normalize();
			
			// This is the point the box will rotate around (the bottom corner).
				rotatePoint = transform.position + .5f * direction;
				rotatePoint.y -= .5f;
			
				// Mid-slide the box straddles two tiles, so it needs floor under the target edge
				// and a clear path from both ends of the box along the slide line.
				if (isSliding) {
					if (!Physics.Raycast(rotatePoint + .5f * Vector3.up, Vector3.down, 1, layerMask)) {
						return false;
					}
					
					if (Physics.Raycast(transform.position + .5f * slideDirection, direction, 1, layerMask)
					 || Physics.Raycast(transform.position - .5f * slideDirection, direction, 1, layerMask)) {
						return false;
					}
				}
				else if (Physics.Raycast(transform.position, direction, 1, layerMask)) {
					return false;
				}
			
			 	rotatePhase = 0;
			
				// currentTile must already be set, normally by the raycast in Start.
				if (currentTile.tag == "Slippery") {
					slipperyMove = true;
					GameObject slipFx = (GameObject) Instantiate(slipFxPrefab);
					slipFx.transform.position = rotatePoint;
					slipFx.transform.forward = direction;
					
					// Moves the pivot to the trailing bottom edge. MoveUpdate rolls backwards over
					// it, which shifts the centre one unit back, while translating by 90 / 45 = 2
					// units, so the net move is still one tile forward.
					rotatePoint -= direction;
					
					previousMovePhaseSmoothed = 0;
				} else {
					slipperyMove = false;
				}
			
				// Horizontal and perpendicular to the direction: +x gives (0, 0, -1) and +z gives
				// (1, 0, 0).
				rotateAxis = new Vector3(direction.z, 0, -direction.x);
			
				moveDirection = direction;
				rotateSpeed = defaultRotateSpeed;
			
				boxState = BoxState.MOVING;
				
				return true;
		}
		
		public virtual void MoveUpdate() {
			float rotateAmount;
			
			// rotatePhase counts degrees from 0 to 90; at 270 degrees per second a roll takes a
			// third of a second.
			rotateAmount = rotateSpeed * Time.deltaTime;
			
			var summedMovePhase = rotatePhase + rotateAmount;
			
			// The move sound starts once, in the step that takes the roll to 80 of its 90 degrees,
			// so it lands just before the box settles.
			if (rotatePhase < 80 && summedMovePhase >= 80) {
				var currentMoveSoundClip = audio1.clip;
				
				// Draws again until the clip differs from the one just played, so the same sound
				// does not play twice in a row.
				while (audio1.clip == currentMoveSoundClip) {
					audio1.clip = moveSounds[Random.Range(0, moveSounds.Length)];
				}
				
				audio1.Play();
			}
			
			if (summedMovePhase > 90) {
				LevelInfo.GetCurrent().SendMessage("IncrementMoves");
				// Trims the last step so the roll totals exactly 90 degrees: at phase 85 with a
				// 9-degree step it turns only 5. A sum of exactly 90 takes the else branch and
				// ends on the next frame with a zero turn.
				rotateAmount = 90 - rotatePhase;
				boxState = BoxState.IDLE;
				
				if (currentTile != null && currentTile.tag == "Stone") {
					// Stone tiles are told the box has left before currentTile is replaced.
					currentTile.BroadcastMessage("ExitTile");
				}
				
				RaycastHit hit = new RaycastHit();
		
				if (Physics.Raycast(transform.position, Vector3.down, out hit, 1, layerMask)) {
					currentTile = hit.collider.gameObject;
					
					// Landing on ice starts a glide in the roll direction, and landing on a portal
					// starts a teleport.
					if (currentTile.tag == "Ice") {
							TryIceSlide(moveDirection);
					} else if (currentTile.tag == "Portal") {
							TryTeleport();
					} else if (currentTile.tag == "Slippery") {
						Instantiate(splashFxPrefab, transform.position, Quaternion.identity);
					}
				}
			}
			else {
				rotatePhase += rotateAmount;
			}
			
			if (slipperyMove) {
				var moveVector = moveDirection * rotateAmount / 45;
				transform.position += moveVector;
				rotatePoint += moveVector;
				
				transform.RotateAround(rotatePoint, rotateAxis, -rotateAmount);
			} else {
				transform.RotateAround(rotatePoint, rotateAxis, rotateAmount);
			}
			
		}
		
		public virtual void Shoot() {
			// Only shoots when nothing on layer 8 lies within one unit along the box's own up
			// axis, which changes as it rolls.
			if (!Physics.Raycast(transform.position, transform.up, 1, layerMask)) {
				projectileFired = false;
				
				shootPhase = 0;
				boxState = BoxState.SHOOTING;
				boxOpenObject.SetActive(true);
				boxClosedObject.SetActive(false);
								
				Vector3 shootRayStart = transform.position + transform.up;
				
				foreach (var flap in flaps) {
					// Each flap opens half way if a block sits beside the opening on its side,
					// otherwise fully.
					if (Physics.Raycast(shootRayStart, -flap.transform.parent.transform.forward, 1, layerMask)) {
						flap.animation.Play("half");
					}
					else {
						flap.animation.Play("full");
					}
				}
				
				var currentSoundClip = audio2.clip;
				var randomClip = 0;
				while (audio2.clip == currentSoundClip) {
					randomClip = Random.Range(0, shootSounds.Length);
					audio2.clip = shootSounds[randomClip];
				}
				
				// The second source plays the clip two places further on, wrapping, so with 5
				// clips a pick of 4 pairs with 1; its random delay layers the two sounds.
				audio3.clip = shootSounds[(randomClip + 2) % shootSounds.Length];
				
				audio2.Play();
				audio3.PlayDelayed(Random.Range(.02f, .1f));
			}
		}
		
		public virtual void ShootUpdate() {
			shootPhase += Time.deltaTime / shootDuration;
			
			// The projectile is spawned once, after a tenth of the shot (0.075 seconds), and
			// ignores the box's collider so it does not hit the box.
			if (!projectileFired && shootPhase > .1f) {
				// Time to fire!
				GameObject projectile = (GameObject) Instantiate(projectilePrefab);
				projectile.transform.position = projectileSpawnPoint.transform.position;
				projectile.transform.rotation = projectileSpawnPoint.transform.rotation;
				Physics.IgnoreCollision(projectile.collider, collider);
				projectileFired = true;
			}
			
			if (shootPhase > 1) {
				shootPhase = 1;
				boxOpenObject.SetActive(false);
				boxClosedObject.SetActive(true);
				boxState = BoxState.IDLE;
			}
		}
		
		public virtual void FallUpdate() {
			RaycastHit hit = new RaycastHit();
			
			// Speed grows by 9.8 per second each second.
			fallVelocity += gravityForce * Time.deltaTime;
			
			// The ray reaches half a unit plus this frame's fall, so at speed 5 and a 0.02-second
			// frame it is 0.6 long and the box stops before passing into the tile.
			if (Physics.Raycast(transform.position, Vector3.down, out hit, .5f + fallVelocity * Time.deltaTime, layerMask)) {
				RoundPosition();
				
				boxState = BoxState.IDLE;
				
				currentTile = hit.collider.gameObject;
				
				var currentSoundClip = audio1.clip;
				while (audio1.clip == currentSoundClip) {
					audio1.clip = moveSounds[Random.Range(0, moveSounds.Length)];
				}
				
				audio1.Play();
			}
			else {
				var yPosition = transform.position.y - fallVelocity * Time.deltaTime;
			
				Vector3 position = transform.position;
				position.y = yPosition;
				transform.position = position;
			}
		}
		
		/// <summary>
		/// Called when a water trigger is entered. During a roll it needs the push to point mostly
		/// against the roll (dot below -0.5) with over a tenth of the roll done; FALLING, ICESLIDE,
		/// TELEPORT and SLEEP always refuse. Success counts as a move.
		/// </summary>
		public virtual bool TrySlide(Vector3 direction) {
			direction.Normalize();
			
			switch (boxState) {
				case BoxState.MOVING:
					var movePhase = rotatePhase / 90;
					
					if (Vector3.Dot(direction, moveDirection) < -.5f && movePhase > .1f) {
						// The two rays start at the box's two possible tile centres, e.g. at phase
						// 0.25 they start 0.25 units back and 0.75 units ahead along the roll.
						if (Physics.Raycast(transform.position - movePhase * moveDirection, direction, 1, layerMask)
						 || Physics.Raycast(transform.position + (1 - movePhase) * moveDirection, direction, 1, layerMask)) {
							return false;
						}
					}
					else {
						return false;
					}
					break;
				case BoxState.IDLE:
				case BoxState.SHOOTING:
					// The game design is such that we can always move from the exit of one slide to the entrance of another.
					if (Physics.Raycast(transform.position, direction, 1, layerMask)) {
						return false;
					} else {
				 		break;
				 	}
				default:
					return false;
			}
				
			isSliding = true;
			slidePhase = 0;
			slideDirection = direction;
			
			LevelInfo.GetCurrent().SendMessage("IncrementMoves");
			
			var currentSoundClip = audio1.clip;
				while (audio1.clip == currentSoundClip) {
					audio1.clip = moveSounds[Random.Range(0, moveSounds.Length)];
				}
				
				audio1.Play();
			
			return true;
		}
		
		/// <summary>
		/// Eases out quadratically and moves by the difference between the eased values, so the
		/// total travel is exactly one unit: phase 0 to 0.5 already covers 0.75.
		/// </summary>
		public virtual void SlideUpdate() {
			// This variable will just store the previous eased value, so we can get the delta before we increment phase.
			var startPhase = 1 - (1 - slidePhase) * (1 - slidePhase);
			
			slidePhase += Time.deltaTime / slideDuration;
			
			if (slidePhase > 1) {
				slidePhase = 1;
				isSliding = false;
			}
			
			// And this variable is the new eased value.  Eventually startPhase will always increment by less than endPhase, but everything ends at 1 eventually.
			var endPhase = 1 - (1 - slidePhase) * (1 - slidePhase);
			
			var positionChange = slideDirection * (endPhase - startPhase);
			
			transform.position += positionChange;
			// Shifting the pivot keeps a roll under way turning about the moved edge.
			rotatePoint += positionChange;
			
			// A slide that ends outside a roll has left the box on the next tile; a roll under way
			// lands it itself.
			RaycastHit hit = new RaycastHit();
			
			if (!isSliding && boxState != BoxState.MOVING && Physics.Raycast(transform.position, Vector3.down, out hit, 1, layerMask)) {
				if (currentTile != null && currentTile.tag == "Stone") {
					currentTile.BroadcastMessage("ExitTile");
				}
				
				currentTile = hit.collider.gameObject;
			}
		}
		
		/// <summary>
		/// If a block is straight ahead nothing changes and the box stays in the state its caller
		/// left it in.
		/// </summary>
		public virtual void TryIceSlide(Vector3 direction) {
			if (!Physics.Raycast(transform.position, direction, 1, layerMask)) {
				iceDirection = direction;
				
				boxState = BoxState.ICESLIDE;
				
				if (iceFxRef != null) {
					Destroy(iceFxRef);
				}
				
				iceFxRef = (GameObject) Instantiate(iceFx, transform.position, Quaternion.identity);
				iceFxRef.transform.forward = direction;
				iceFxRef.transform.parent = transform;
				
			}
		}
		
		public virtual void IceUpdate() {
			
			var iceMove = iceSpeed * Time.deltaTime;
			
			icePhase += iceMove;
			
			
			if (icePhase > 1) {
				RaycastHit hit = new RaycastHit();
				
				// At each tile boundary the glide goes on, keeping the overshoot, only when the
				// way ahead is clear and the tile below is still ice.
				if (!Physics.Raycast(transform.position, iceDirection, out hit, 1, layerMask) && Physics.Raycast(transform.position, Vector3.down, out hit, 1, layerMask) && hit.collider.tag == "Ice") {
					icePhase -= 1;
				} else {
					iceMove -= icePhase-1;
				
					boxState = BoxState.IDLE;
				
					if (currentTile != null && currentTile.tag == "Stone") {
						currentTile.BroadcastMessage("ExitTile");
					}
				
					if (Physics.Raycast(transform.position, Vector3.down, out hit, 1, layerMask)) {
						currentTile = hit.collider.gameObject;

						if (currentTile.tag == "Ice") {
							TryIceSlide(moveDirection);
						} else if (currentTile.tag == "Portal") {
							TryTeleport();
						} else if (currentTile.tag == "Slippery") {
							Instantiate(splashFxPrefab, transform.position, Quaternion.identity);
						}
					}
				
					// Snaps the box to the grid and clears the phase, so it ends on a tile centre.
					RoundPosition();
					iceMove = 0;
					icePhase = 0;
					iceFxRef.BroadcastMessage("ActivateDiminish");
				}
			}
			
			transform.position += iceMove * iceDirection;
		}
		
		/// <summary>
		/// Rounds each axis to the nearest whole number, e.g. (2.97, 1.02, -0.6) becomes (3, 1,
		/// -1).
		/// </summary>
		public virtual void RoundPosition() {
			Vector3 position = transform.position;
			position.x = Mathf.Round(position.x);
			position.y = Mathf.Round(position.y);
			position.z = Mathf.Round(position.z);
			transform.position = position;
		}
		
		public virtual void TryTeleport() {
			telePhase = 0;
			
			teleStart = transform.position;
			telePosition = teleStart;
			
			// Requires a PortalTile on the current tile or one of its children.
			var portalTile = currentTile.GetComponentInChildren(typeof(PortalTile)) as PortalTile;
			teleEnd = portalTile.GetTargetPosition();
			
			teleVector = teleEnd - teleStart;
			
			teleDuration = 1.4f;
			
			boxState = BoxState.TELEPORT;
			
			// The box is nested under an instance of the teleport dummy, which sits under a new
			// empty object at the box's position, so the dummy's animation now moves the box.
			teleGrandParent = new GameObject("teleGrandParent");
			teleGrandParent.transform.position = transform.position;
			teleParent = (GameObject) Instantiate(teleportDummy);
			teleParent.transform.parent = teleGrandParent.transform;
			teleParent.transform.localPosition = Vector3.zero;
			transform.parent = teleParent.transform;
			transform.localPosition = Vector3.zero;
		}
		
		public virtual void TeleportUpdate() {
			telePhase += Time.deltaTime / teleDuration;
			
			// Returns to IDLE after 1.4 seconds; the nesting stays until TeleportComplete.
			if (telePhase > 1) {
				telePhase = 1;
				boxState = BoxState.IDLE;
			}
			
			telePosition = teleStart + EaseHelper.EaseInOut(telePhase, 3) * teleVector;
		}
		
		public virtual void TeleportMove() {
			// Moving the outer object carries the dummy and the box to the portal target before
			// the second part of the animation plays.
			teleGrandParent.transform.position = teleEnd;
			teleParent.animation.Play("Teleport2");
		}
		
		public virtual void TeleportComplete() {
			// Setting the parent to null keeps the box's world position; destroying the outer
			// object also removes the dummy under it.
			transform.parent = null;
			Destroy(teleGrandParent);
		}
		
		/// <summary>
		/// Nests the box the same way as a teleport, but under the win dummy, and nothing here
		/// undoes it; the box stays in SLEEP.
		/// </summary>
		public virtual void PlayWinAnimation() {
			GameObject winGrandParent = new GameObject("winGrandParent");
			winGrandParent.transform.position = transform.position;
			GameObject winParent = (GameObject) Instantiate(winDummy);
			winParent.transform.parent = winGrandParent.transform;
			transform.parent = winParent.transform;
			winParent.transform.localPosition = Vector3.zero;
			transform.localPosition = Vector3.zero;
		}
		
		public virtual void OnTriggerEnter(Collider collider) {
			// Water pushes the box along the trigger's forward axis; a Kill trigger asks the level
			// to load again with "reset".
			if (collider.tag == "Water") {
				TrySlide(collider.transform.forward);
			} else if (collider.tag == "Kill") {
				LevelInfo.GetCurrent().SendMessage("LoadLevel", "reset");
			}
		}
}
