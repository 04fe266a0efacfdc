/*
 * Each LateUpdate moves the rig onto the target, so SetTarget must be called first.
 */
using UnityEngine;

public class FreeLookCam : MonoBehaviour {

	private Transform _target;

	public void SetTarget(Transform target){
		this._target = target;
	}

	void LateUpdate () {
		transform.position = this._target.position;
	}
}
