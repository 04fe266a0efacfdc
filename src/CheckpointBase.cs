using UnityEngine;

public class CheckpointBase : MonoBehaviour {

	// Called by GameManager.Respawn on the checkpoint the ball respawns at.
	public virtual void Respawn(){
	}
}
