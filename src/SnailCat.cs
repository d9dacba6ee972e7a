using UnityEngine;

public class SnailCat : MonoBehaviour {
	
	private enum SnailState {IDLE, MOVING, TURNING};
	
	private SnailState snailState = SnailState.IDLE;
	
	public GameObject moveObj;    //so that the snail doesn't have to do the actual animation itself
	
	private int blockVolumeLayer = 8;
	private int layerMask;
	
	public SnailCat () {
		// Raycasts only hit objects on layer 8, the block volume layer.
		layerMask = 1 << blockVolumeLayer;
	}
	
	void Start () {
  
	}
	
	void Update () {
		
		switch(snailState){
		case SnailState.IDLE:
			IdleUpdate();
			break;
		case SnailState.MOVING:
			// While an animation plays nothing is checked; only OnAnimationComplete sets the snail
			// back to IDLE.
			return;
		case SnailState.TURNING:
			return;
		default:
			break;
		}
	}
	
	void IdleUpdate(){
		//moves forwards if no block in front and a block to stand on ahead - otherwise turns
		if(!Physics.Raycast(transform.position, transform.forward, 1, layerMask) 
                       && Physics.Raycast(transform.position+transform.forward, -transform.up, 1, layerMask)){
			moveObj.animation.Play("SCmove");
			snailState = SnailState.MOVING;
		}
		else{
			moveObj.animation.Play("SCturn");
			snailState = SnailState.TURNING;
		}
	}
	
	void OnAnimationComplete(){
		switch(snailState){
		case SnailState.MOVING:
			// The real step happens only when the animation ends; sampling the clip at time 0 then
			// returns moveObj to its start pose, so the move is not shown twice.
			transform.position += transform.forward;
			
			//reset animation
			moveObj.animation["SCmove"].time = 0;
			moveObj.animation.Sample();
			moveObj.animation.Stop();
			break;
		case SnailState.TURNING:
			transform.forward = -transform.forward;
			
			//reset animation
			moveObj.animation["SCturn"].time = 0;
			moveObj.animation.Sample();
			moveObj.animation.Stop();
			break;
		default:
			break;
		}
		snailState = SnailState.IDLE;
	}
}
