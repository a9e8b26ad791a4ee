/*
 * A spawner that steps its own transform forward whenever it falls behind generationPoint, and
 * drops a platform, or a random prefab from praz, at each new spot.
 */
using UnityEngine;

public class topGenerator : MonoBehaviour {

    public GameObject platform;
    public Transform generationPoint;
    public float distancebetween;
    float platformWidth;
    public bool random;
    public GameObject[] praz;
    int prazl;

    int cnt = 1;
    

    // Use this for initialization
    void Start () {
        // If praz or the platform's BoxCollider2D is missing, the width falls back to 0 and each
        // step is only distancebetween.
        try
        {
            prazl = praz.Length - 1;
            platformWidth = platform.GetComponent<BoxCollider2D>().size.x;
        }
        catch {
            platformWidth = 0f;
        }


	}

    // Update is called once per frame
    void Update()
    {
        if (transform.position.x < generationPoint.position.x)
        {
            // The spawner moves at most one step per frame; for example, a width of 4 and a gap of
            // 2 move it 6 units right.
            transform.position = new Vector3(transform.position.x + platformWidth + distancebetween, transform.position.y, transform.position.z);
            if (random)
            {
                try
                {
                    int index = Random.Range(0, prazl + 1);
                    Instantiate(praz[index], transform.position, transform.rotation);
                }
                catch
                {
                }
                    

            }
            else
            {
                Instantiate(platform, transform.position, transform.rotation);

            }
            cnt++;
        }
    }


}
