/*
 * Steps forward each frame while it is behind generationPoint. At each step it spawns a
 * level-specific platform, a random prefab from praz, or a row of pickups, depending on random and
 * coinGenerator. The level comes from MainMenu.selectedLevel. cnt makes the first step use a fixed
 * gap of 12, and later steps use distancebetween.
 */
using UnityEngine;

public class PlatformGenerator : MonoBehaviour {

	public GameObject platform;
	public GameObject platform2;
	public GameObject platform3;
	public GameObject platform4;
	public Transform generationPoint;
	public float distancebetween;
	float platformWidth;
	public bool random;
	public bool coinGenerator;
	public GameObject[] praz;
	int prazl;
	float airheight;
	public int additionalh;

	int cnt = 1;

	// Use this for initialization
	void Start () {
		// If praz is null, reading Length throws and platformWidth falls back to 12 instead of 48.
		try
		{
			prazl=praz.Length-1;
			platformWidth = 48f;
		}
		catch
		{
			platformWidth = 12f;
		}
	}
	
	// Update is called once per frame
	void Update () {

		if (transform.position.x < generationPoint.position.x) {
			airheight=0;
			int index=UnityEngine.Random.Range(0, prazl + 1);
			// With platformWidth 48 and distancebetween 10, the first step moves 60 units and each
			// later step moves 58.
			if(cnt==1)
			{
				transform.position = new Vector3 (transform.position.x + platformWidth+12, transform.position.y, transform.position.z);
			}
			else
			transform.position = new Vector3 (transform.position.x + platformWidth+distancebetween, transform.position.y, transform.position.z);

			// Each level draws from its own slice of praz, upper bound exclusive: Level1 0 to 14,
			// Level2 15 to 29, Level3 20 to 39, Level4 25 to 49. The prefab's Target adds extra
			// height, and air prefabs go 8 to 14 units higher still. Any exception, such as a
			// prefab without Target, is swallowed, and that step spawns nothing.
			if(random==true&&coinGenerator==false)
			{
				try
				{
					int firstIndex=0;
					if(MainMenu.selectedLevel=="Level1")
					{
						prazl=15;
					}
					if(MainMenu.selectedLevel=="Level2")
					{
						firstIndex=15;	
						prazl=30;
					}
					if(MainMenu.selectedLevel=="Level3")
					{
						firstIndex=20;
						prazl=40;
					}
					if(MainMenu.selectedLevel=="Level4")
					{
						firstIndex=25;
						prazl=50;
					}
					
					index=UnityEngine.Random.Range(firstIndex, prazl);
					additionalh=praz[index].GetComponent<Target>().additionalh;
					if(praz[index].GetComponent<Target>().air==true)
					{
						airheight=UnityEngine.Random.Range(8, 15);
					}
					Vector3 position=new Vector3 (transform.position.x + platformWidth+12, transform.position.y+airheight+additionalh, transform.position.z);


					Instantiate (praz[index], position, transform.rotation);
			
					}
					catch{}
			}

			else if(random==true&&coinGenerator==true)
			{
				try
				{
					airheight=UnityEngine.Random.Range(5, 18);
					Vector3 position=new Vector3 (transform.position.x + platformWidth+12, transform.position.y+airheight, transform.position.z);

					if(!praz[index].GetComponent<TargetShield>().isDiamond)
					{
						// ran is 0 to 7, so 1 to 8 pickups are placed in a row, each 3 units to
						// the right of the last; a diamond is placed alone.
						float ran=UnityEngine.Random.Range(0, 8);
						for(int i=0;i<ran+1;i++)
						{
							Instantiate (praz[index], position, transform.rotation);
							position=new Vector3 (transform.position.x + platformWidth+12+(i+1)*3, transform.position.y+airheight, transform.position.z);
						}

					}
					else
					{
						Instantiate (praz[index], position, transform.rotation);	
					}
										

				}
				catch{}
			}
				else
				{
					// With any other selectedLevel nothing spawns here, but the generator still
					// advances.
					if(MainMenu.selectedLevel=="Level1")
					{
						Instantiate (platform, transform.position, transform.rotation);
					}
					if(MainMenu.selectedLevel=="Level2")
					{
						Instantiate (platform2, transform.position, transform.rotation);
					}
					if(MainMenu.selectedLevel=="Level3")
					{
						Instantiate (platform3, transform.position, transform.rotation);
					}
					if(MainMenu.selectedLevel=="Level4")
					{
						Instantiate (platform4, transform.position, transform.rotation);
					}
				}
			cnt++;
		}

	}



}
