/*
 * Patrols sideways at its starting height at 3 units per second; each target lies 10 units left to
 * 9 units right of its start x, and it waits 5 seconds after each arrival.
 */
using UnityEngine;

public class enemy2 : MonoBehaviour {
	
	float x;
	float y;
	float randomx;
	float randomy;
	float targetx;
	float targety;
	Vector3 target;
	float step;
	float speed = 3.0f;
	bool move =true;
	// Use this for initialization
	void Start () {

		
		x = transform.position.x;
		y = transform.position.y;
		randomx = UnityEngine.Random.Range(-10, 10);
		
		targetx = x + randomx ;
		target = new Vector3 (targetx, y);
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	void moveEnemy()
	{
		randomx = UnityEngine.Random.Range(-10, 10);
		targetx = x + randomx ;
		targety = y + randomy ;
		target = new Vector3 (targetx, y);
		move =true;
	}
	
	
	void FixedUpdate () {
		if (transform.position != target)
		{
			step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, target, step);
		} 
		else if (transform.position == target && move == true)
		{
			// Clearing move keeps only one moveEnemy call pending for each arrival.
			move=false;
			Invoke("moveEnemy",5f);
		}		
	}
}
