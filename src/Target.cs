/*
 * A target that moves left one unit per second and resets its scale every physics step; it
 * destroys itself once damage brings health to zero or below, so with health 2, two hits of 1
 * remove it.
 */
using UnityEngine;

public class Target : MonoBehaviour {

	public bool air;
	public int additionalh;
	public float health = 2f;
	public int point = 10;

	int speed = 1;

	public float scaler=3;
	
	
	public void TakeDamage(float amount)
	{
		health -= amount;
		if (health <= 0f)
		{
			Destroy(gameObject);
		}
	}
	
	
	
	void FixedUpdate () {

		transform.localScale=new Vector2(scaler, scaler);
		transform.Translate (-1*speed*Time.deltaTime, 0, 0);
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
