using UnityEngine;

public class PlatformDestroyer : MonoBehaviour {

	public GameObject plaftormDestructionPoint;

	// Use this for initialization
	void Start () {

		// Requires an object named PlatformDestructionPoint in the scene, or Update has no point
		// to compare against.
		plaftormDestructionPoint = GameObject.Find ("PlatformDestructionPoint");
	}
	
	// Update is called once per frame
	void Update () {

		if (transform.position.x< plaftormDestructionPoint.transform.position.x) {
		
		
			Destroy(gameObject);
		}
	
	}
}
