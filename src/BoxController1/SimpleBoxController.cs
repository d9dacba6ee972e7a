/*
 * Rolls a box one grid cell per key press by turning it about an edge, driven by a small state
 * machine that Update checks each frame. IdleUpdate reads the keys and passes a direction to
 * TryMove. TryMove probes for blocks with raycasts, picks a pivot, axis and angle, and switches to
 * MOVING. MoveUpdate then turns the box a little each frame until that angle is used up and
 * returns to IDLE. Shoot only runs a short SHOOTING timer before going back to IDLE.
 */
using UnityEngine;
using System;

namespace BoxController1
{
		[Serializable]
		public class SimpleBoxController : MonoBehaviour
		{
	
				private BoxState boxState;
				private Vector3 rotatePoint;
				private Vector3 rotateAxis;
				private int rotateDirection;
				private float rotateSpeed;
				private float rotatePhase;
				private float rotateDegrees;
				private float shootPhase;
				private float shootDuration;
		
				/// <summary>
				/// Physics layer of the blocking geometry; TryMove shifts 1 by it to build a mask,
				/// so the rays hit only that layer.
				/// </summary>
				private int blockVolumeLayer = 8;
	
	
				public SimpleBoxController()
				{
						boxState = BoxState.IDLE;
						rotateDirection = 1;
						rotateSpeed = 360f;
						rotateDegrees = 90f;
						shootDuration = 0.2f;
						blockVolumeLayer = 8;
				}
	
				public void Start()
				{
				}
	
				public void Update()
				{

						// Only one state is served per frame, so keys are ignored while rolling or
						// shooting. States other than these three fall to SleepUpdate, which does
						// nothing.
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
						default:
								SleepUpdate();
								break;
						}

				}
	
				public void SleepUpdate()
				{
		
		
				}
	
				public void IdleUpdate()
				{

						if (Input.GetKey(KeyCode.Space)) {
								// The dot product is 1 when the box's up points straight down, so
								// shooting is refused only when it nearly does.
								if (Vector3.Dot(this.transform.up, Vector3.down) < 0.9f) {
										Shoot();
								}
				
						} else if (Input.GetKey("up") || Input.GetKey("w")) {
								print("up pressed!");
								TryMove(new Vector3(0f, 0f, 1f));
			

						} else if (Input.GetKey("right") || Input.GetKey("d")) {
								print("right pressed!");
								TryMove(new Vector3(1f, 0f, 0f));
			

						} else if (Input.GetKey("down") || Input.GetKey("s")) {
								print("down pressed!");
								TryMove(new Vector3(0f, 0f, -1f));
			

						} else if (Input.GetKey("left") || Input.GetKey("a")) {
								print("left pressed!");
								TryMove(new Vector3(-1f, 0f, 0f));

			
						}
			
				}
	
				public void TryMove(Vector3 direction)
				{
		
						int layerMask = 1 << blockVolumeLayer;
						bool currentColumnFree = !Physics.Raycast(this.transform.position, direction, 1, layerMask);
						bool verticalFree = !Physics.Raycast(this.transform.position + direction, Vector3.up, 1, layerMask);
			
						bool currentVerticalFree = !Physics.Raycast(this.transform.position, -direction, 1, layerMask);
						bool belowVerticalFree = !Physics.Raycast(this.transform.position - direction, Vector3.up, 1, layerMask);
			
						// Two cases start a roll. If the way ahead is clear, the box pivots on its
						// lower front edge: 180 degrees when nothing lies under the cell ahead, 90
						// otherwise. If the way ahead is blocked but nothing is behind or above
						// the cell behind, it turns 180 degrees about its upper front edge.
						if (verticalFree) {
								if (currentColumnFree) {
										if (!Physics.Raycast(this.transform.position + direction, Vector3.down, 1, layerMask)) {
												rotateDegrees = 180;
										} else {
												rotateDegrees = 90;
										}
										rotatePhase = 0;
										this.rotatePoint = transform.position + 0.5f * direction;
										rotatePoint.y -= 0.5f;
										// For direction (1,0,0) this gives axis (0,0,-1), which is
										// horizontal and perpendicular to the move.
										this.rotateAxis = new Vector3(direction.z, 0, -direction.x);
										boxState = BoxState.MOVING;
								} else if (currentVerticalFree) {
										if (belowVerticalFree) {
												rotateDegrees = 180;
												rotatePhase = 0;
												this.rotatePoint = transform.position + 0.5f * direction;
												rotatePoint.y += 0.5f;
												this.rotateAxis = new Vector3(direction.z, 0, -direction.x);
												boxState = BoxState.MOVING;
										}
								}
						}
				
				}
	
	
				public void MoveUpdate()
				{
						float step = rotateDirection * rotateSpeed * Time.deltaTime;
		
						// The last step is cut so the total turn lands exactly on rotateDegrees.
						// For example, at 360 degrees per second and 1/36 s per frame the step is
						// 10, so from phase 85 only 5 more degrees are applied. rotatePhase is not
						// advanced here because TryMove resets it.
						if (rotatePhase + step > rotateDegrees) {
								step = rotateDegrees - rotatePhase;
								boxState = BoxState.IDLE;
						} else if (rotatePhase + step < 0) {
								step = rotateDegrees - rotatePhase;
								boxState = BoxState.IDLE;
						} else {
								rotatePhase += step;
						}
						this.transform.RotateAround(rotatePoint, rotateAxis, step);
				}
	
				public void Shoot()
				{
						print("shooting!");
						shootPhase = 0;
						boxState = BoxState.SHOOTING;
				}
	
				public void ShootUpdate()
				{
						shootPhase += Time.deltaTime / shootDuration;
				
						if (shootPhase > 1f) {
								shootPhase = 1f;
								boxState = BoxState.IDLE;
						}
				}
	
	
				public void Main()
				{
				}
	
		}
}
