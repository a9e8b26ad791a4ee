/*
 * Touch-button handlers for the ship: each press method sets one control flag on the ship
 * component of the same object, and its matching "up" method clears that flag on release.
 */
using UnityEngine;

public class shipAndroid : MonoBehaviour {

    ship kr;

    // Use this for initialization
    void Start () {
        // A ship component is required on this object, and the handlers can only write to it after
        // Start has run.
        kr = GetComponent<ship>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void sol()
    {
        kr.sol = true;
    }
    public void sag()
    {
        kr.sag = true;
    }
    public void solup()
    {
        kr.sol = false;
    }
    public void sagup()
    {
        kr.sag = false;
    }
    public void yukari()
    {
        kr.yukari = true;
    }
    public void yukariup()
    {
        kr.yukari = false;
    }
    public void asagi()
    {
        kr.asagi = true;
    }
    public void asagiup()
    {
        kr.asagi = false;
    }
    public void exay()
    {
        kr.exay = true;
    }
    public void exayup()
    {
        kr.exay = false;
    }
    public void axay()
    {
        kr.axay = true;
    }
    public void axayup()
    {
        kr.axay = false;
    }
    public void axey()
    {
        kr.axey = true;
    }
    public void axeyup()
    {
        kr.axey = false;
    }
    public void exey()
    {
        kr.exey = true;
    }
    public void exeyup()
    {
        kr.exey = false;
    }
}
