/*
 * A trigger that zeroes the health of the OruController on any Player-tagged collider that enters
 * it.
 */
using UnityEngine;

public class DeathFall : MonoBehaviour
{
    public float restartLevelDelay = 1.0f;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            other.GetComponent<OruController>().health = 0f;
        }
    }
}
