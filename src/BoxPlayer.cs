/*
 * Defines the shared state enums and the player box, which rolls over a block grid by turning
 * about an edge, falls when unsupported, fires projectiles and is pushed by water. Each frame
 * Update first turns mouse or touch input into swipe and tap flags, then runs the handler for the
 * current state. A roll set up by TryMove is played out by MoveUpdate at a speed that can follow
 * the swipe, and can chain into another roll. A water trigger sets wasHit, and IdleUpdate turns
 * that into a move on its next idle frame.
 */
using UnityEngine;
using System;

[Serializable]
public enum BoxState
{
		SLEEP = 0,
		IDLE = 1,
		MOVING = 2,
		SHOOTING = 3,
		FALLING = 4,
		ICESLIDE = 5,
		TELEPORT = 6,
}

[Serializable]
public enum PlatformType
{
		DESKTOP = 0,
		TOUCH = 1,
}

[Serializable]
public enum SnailState
{
		IDLE = 0,
		MOVING = 1,
		TURNING = 2,
}
	

[Serializable]
public class BoxPlayer : MonoBehaviour
{
	
		private BoxState boxState;
		private Vector3 rotatePoint;
		private Vector3 rotateAxis;
		private int rotateDirection;
		private float defaultRotateSpeed;
		private float rotatePhase;
		private float shootPhase;
		private float shootDuration;
	
		private int blockVolumeLayer = 8;
		private int layerMask;
		private float gravityForce;
		private float fallVelocity;
	
		private bool wasHit;
		private Vector3 hitPushDirection;
		private Vector3 moveDirection;
	
		public GameObject projectileSpawnPoint;
		public GameObject projectilePrefab;
		public GameObject levelSpawnPoint;
		private Vector3 clickStart;
	
		public GameObject movesGUI;
		private GUIText movesGuiText;
		private int numMoves;
	
		private bool touchEnabled = true;
		private float minSwipeDistance = 0.05f;
		private bool isSwiping;
		private bool isTapping;
		private bool staleMove;
		private Vector3 swipeVector;
		private Vector3 swipeMoveVector;
		private float rotateSpeed;
	
		public BoxPlayer()
		{
				boxState = BoxState.IDLE;
				rotateDirection = 1;
				defaultRotateSpeed = 360f;
				shootDuration = 0.2f;
				blockVolumeLayer = 8;
				layerMask = 1 << blockVolumeLayer;
				gravityForce = 9.8f;//This is the gravity we use on the box. 

		}
	
		public void Start()
		{

				movesGuiText = (GUIText)movesGUI.GetComponent(typeof(GUIText));
				movesGuiText.text = numMoves.ToString();
		}
	
		public void Update()
		{
				if (touchEnabled) {
						TouchUpdate();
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
				default:
						SleepUpdate();
						break;
				}

		}
	
		public void SleepUpdate()
		{
		
		
		}
		
		public void TouchUpdate()
		{
				//touch mangement
				isTapping = false;

				if (Input.GetMouseButtonDown(0)) {
						clickStart = Input.mousePosition;
						isSwiping = false;
						swipeVector = Vector3.zero;
				
				} else if (Input.GetMouseButton(0) && !staleMove) {
						swipeVector = Input.mousePosition - clickStart;
						// Both axes are divided by screen height, so lengths are in screen
						// heights; a 108-pixel drag on a 1080-pixel screen gives 0.1, above the
						// 0.05 threshold.
						swipeVector.x = swipeVector.x / Screen.height;
						swipeVector.y = swipeVector.y / Screen.height;

						if (!isSwiping && swipeVector.magnitude > minSwipeDistance) {
								isSwiping = true;
								// Once the threshold is passed, measuring restarts here, so the
								// swipe grows from zero.
								clickStart = Input.mousePosition;
								swipeVector = Input.mousePosition - clickStart;
						}

						// Projects the swipe onto the two screen diagonals to get world x and z. A
						// swipe of (0.1, 0.1) gives x about 0.141 and z 0, matching the up-right
						// swipe that IdleUpdate maps to +x.
						swipeMoveVector.x = Vector3.Dot(swipeVector, new Vector3(1f, 1f, 0f).normalized);
						swipeMoveVector.z = Vector3.Dot(swipeVector, new Vector3(-1f, 1f, 0f).normalized);

				} else if (Input.GetMouseButtonUp(0)) {
				
						if (!isSwiping && !staleMove) {
								isTapping = true;
						}
						isSwiping = false;
						staleMove = false;
				}
		}
	
		public void InvalidateTouch()
		{
				isSwiping = false;
				isTapping = false;
				// staleMove makes TouchUpdate ignore further dragging and drop the tap until the
				// button is released.
				staleMove = true;
		}
	
		public void ResetTouch()
		{
				isSwiping = false;
				isTapping = false;
				staleMove = false;
				clickStart = Input.mousePosition;
		}
	
		public void IdleUpdate()
		{


				// With no block within one unit below, the box starts falling from rest before any
				// input is read.
				if (!Physics.Raycast(this.transform.position, Vector3.down, 1f, layerMask)) {
						fallVelocity = 0;
						boxState = BoxState.FALLING;
				} else if (wasHit) {
						wasHit = false;
						// If the push roll starts, touch stays off until MoveUpdate finishes a
						// forward roll; if the push is blocked, touch is turned back on at once.
						touchEnabled = !TryMove(hitPushDirection);
				} else if (Input.GetKey(KeyCode.Space) || isTapping) {
						Shoot();
				} else if (Input.GetKey("up") || Input.GetKey("w") || 
						(isSwiping && swipeVector.x < 0 && swipeVector.y > 0)) {
						TryMove(new Vector3(0f, 0f, 1f));

				} else if (Input.GetKey("right") || Input.GetKey("d") || 
						(isSwiping && swipeVector.x > 0 && swipeVector.y > 0)) {
						TryMove(new Vector3(1f, 0f, 0f));

				} else if (Input.GetKey("down") || Input.GetKey("s") || 
						(isSwiping && swipeVector.x > 0 && swipeVector.y < 0)) {
						TryMove(new Vector3(0f, 0f, -1f));

				} else if (Input.GetKey("left") || Input.GetKey("a") || 
						(isSwiping && swipeVector.x < 0 && swipeVector.y < 0)) {
						TryMove(new Vector3(-1f, 0f, 0f));

				}
		}
	
		public bool TryMove(Vector3 direction)
		{

				bool moved = false;
				direction.Normalize();
				bool currentColumnBlock = Physics.Raycast(this.transform.position, direction, 1f, layerMask);

				if (!currentColumnBlock) {
		
						rotatePhase = 0;
						rotateDirection = 1;
		
						// The pivot is half a unit ahead and half a unit below the centre, on the
						// bottom edge toward the move.
						this.rotatePoint = transform.position + 0.5f * direction;
						rotatePoint.y -= 0.5f;
						this.rotateAxis = new Vector3(direction.z, 0, -direction.x);
						this.moveDirection = direction;
		
						rotateSpeed = defaultRotateSpeed;

		
						boxState = BoxState.MOVING;
						moved = true;
				}
				return moved;			
		}
	
	
		public void MoveUpdate()
		{
				float step;
		
				float dot = 0f;
		
				if (isSwiping) {
			
						// A swipe pointing against the roll flips moveDirection and
						// rotateDirection so the roll unwinds. dot is then made positive for the
						// speed formula.
						dot = Vector3.Dot(swipeMoveVector.normalized, moveDirection.normalized);

						if (dot < 0) {
								moveDirection = moveDirection * -1;
								rotateDirection *= -1;
								dot *= -1;
						}

						// The speed is 10000 times the swipe length squared times the alignment,
						// clamped to 0..360. A fully aligned length of 0.1 gives 100 degrees per
						// second; 0.2 gives 400, clamped to 360.
						rotateSpeed = 100 * swipeMoveVector.magnitude * (swipeMoveVector.magnitude * 100) * dot;
						rotateSpeed = Mathf.Clamp(rotateSpeed, 0f, defaultRotateSpeed);
				} else {
						// Without a swipe, the speed closes 2.5 percent of its gap to the default
						// each frame; from 100 it becomes 106.5.
						rotateSpeed += 0.025f * (defaultRotateSpeed - rotateSpeed);
						print(rotateSpeed);
				}
		
				step = rotateDirection * rotateSpeed * Time.deltaTime;
		
				// Only a completed forward roll counts a move and re-enables touch. A roll unwound
				// past zero snaps back to phase 0 and is not counted.
				if (rotatePhase + step > 90) {
						numMoves += 1;
						movesGuiText.text = numMoves.ToString();
						step = 90 - rotatePhase;
						boxState = BoxState.IDLE;
						touchEnabled = true;
				} else if (rotatePhase + step < 0) {
						step = 0 - rotatePhase;
						boxState = BoxState.IDLE;
				} else {
						rotatePhase += step;
				}
		
				this.transform.RotateAround(rotatePoint, rotateAxis, step);
		
				if (isSwiping && boxState == BoxState.IDLE) {
						
						// If the swipe stays within 45 degrees of the roll (cosine about 0.707),
						// another roll follows in the same direction; otherwise the rest of the
						// drag is invalidated.
						if (dot > Mathf.Sqrt(0.5f)) {
								TryMove(moveDirection);
						} else {
								InvalidateTouch();
						}
				}
				
		}
	
		public void Shoot()
		{
		
		
				// Fires only when no block lies within one unit along the box's current up, which
				// changes as the box rolls.
				if (!Physics.Raycast(this.transform.position, this.transform.up, 1f, layerMask)) {

						GameObject newProjectile = (GameObject)Instantiate(projectilePrefab);
						newProjectile.transform.position = projectileSpawnPoint.transform.position;
						newProjectile.transform.rotation = projectileSpawnPoint.transform.rotation;
						Physics.IgnoreCollision(newProjectile.collider, this.collider);

						shootPhase = 0;
						boxState = BoxState.SHOOTING;
				}
		}
	
		public void ShootUpdate()
		{
				shootPhase += Time.deltaTime / shootDuration;
		
				if (shootPhase > 1f) {
						shootPhase = 1f;
						boxState = BoxState.IDLE;
				}
		}
	
		public void FallUpdate()
		{
		
				fallVelocity += gravityForce * Time.deltaTime;
		
				// The ray reaches half a unit plus this frame's fall, so ground is found before
				// the box passes through it. On a hit, y snaps to its floor plus 0.5, so 1.7
				// becomes 1.5.
				if (Physics.Raycast(transform.position, Vector3.down, 0.5f + fallVelocity * Time.deltaTime, layerMask)) {

						float newY = Mathf.Floor(this.transform.position.y) + 0.5f;
						Vector3 pos = this.transform.position;
						pos.y = newY;
						transform.position = pos;
						boxState = BoxState.IDLE;
						return;
						
			
				}
		
				float newy = this.transform.position.y - fallVelocity * Time.deltaTime;
				Vector3 position = this.transform.position;
				position.y = newy;
				transform.position = position;

		}
	
		public void OnTriggerEnter(Collider collider)
		{
				print("Triggered!");
				if (collider.tag == "Water") {
						
						// A box rolling straight against the water's forward has its roll
						// reversed. In both cases a push along the water's forward is queued for
						// IdleUpdate.
						if (boxState == BoxState.MOVING && this.moveDirection == -collider.transform.forward) {
								rotateDirection = -1;
								hitPushDirection = collider.transform.forward;
								wasHit = true;

						} else {

								hitPushDirection = collider.transform.forward;
								wasHit = true;


						}

						if (isSwiping) {
								InvalidateTouch();
						}
						touchEnabled = false;

			

				} else if (collider.tag == "Kill") {
						Application.LoadLevel(Application.loadedLevelName);
				}
		}
	
		public void Main()
		{
		}
	
}
