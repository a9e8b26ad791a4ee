/*
 * Starts at a random vertical offset of -10 to 9, then flies to a point 0 to 9 units ahead at
 * height 20. After each arrival it waits 0.5 s and then picks a new point up to 9 units behind its
 * starting x, with a height of 15 to 24.
 */
using UnityEngine;

public class enemy : MonoBehaviour {

	float x;
	float y;
	float randomx;
	float randomy;
	float targetx;
	float targety;
	Vector3 target;
	float step;
	float speed = 10.0f;
	bool move =true;
	// Use this for initialization
	void Start () {
		randomy = UnityEngine.Random.Range(-10, 10);
		transform.position = new Vector3 (transform.position.x, transform.position.y+randomy);

		x = transform.position.x;
		y = 20;
		randomx = UnityEngine.Random.Range(0, 10);
		randomy = UnityEngine.Random.Range(-10, 10);
		targetx = x + randomx ;
		targety = 20  ;
		target = new Vector3 (targetx, targety);
		speed = UnityEngine.Random.Range(1, 12);


	}
	
	// Update is called once per frame
	void Update () {

	
	}

	void moveEnemy()
	{
		randomx = UnityEngine.Random.Range(0, 10);
		randomy = UnityEngine.Random.Range(-5, 5);
		targetx = x - randomx ;
		targety = y + randomy ;
		target = new Vector3 (targetx, targety);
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
			// Clearing move means Invoke is scheduled once per arrival, not on every physics step
			// spent resting on the target.
			move=false;
			Invoke("moveEnemy",0.5f);
		}		
	}
}
