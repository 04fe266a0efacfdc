using UnityEngine;

public class SmoothCollision : MonoBehaviour {

	void Start () {
	    // Needs a MeshCollider on this object; sphere contacts then use smoothed mesh normals.
	    GetComponent<MeshCollider>().smoothSphereCollisions = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
