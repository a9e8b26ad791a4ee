using UnityEngine;

public class MoveTrail : MonoBehaviour {

	public int moveSpeed = 230;


	// Update is called once per frame
	void Update () {
	
		transform.Translate (Vector3.right * Time.deltaTime * moveSpeed);
		// This runs every frame, but the object is gone about one second after its first Update.
		Destroy (gameObject, 1.0f);
	}
}
