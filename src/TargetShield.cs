/*
 * Any call to TakeDamage destroys this game object, whatever the amount.
 */
using UnityEngine;

public class TargetShield : MonoBehaviour {

    public bool isDiamond;

    public void TakeDamage(float amount)
    {
        Destroy(gameObject);
    }
}
