/*
 * Each LateUpdate copies targetTransform's position, so targetTransform must be set first.
 */
using UnityEngine;

public class Folow : MonoBehaviour {

	public Transform targetTransform;

	void LateUpdate () {
		transform.position = targetTransform.position;
	}
}
