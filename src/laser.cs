/*
 * Marks a laser to stop scaling once it touches an object on layer 8, 10, 14 or 16; nothing in
 * this class ever clears the flag.
 */
using UnityEngine;

public class laser : MonoBehaviour
{
    public bool stopScaling;
    void OnTriggerEnter2D(Collider2D other)
    {
        //on hit
        if (other.gameObject.layer == 8 || other.gameObject.layer == 14 || other.gameObject.layer == 16)
        {
            //scale down
            stopScaling = true;
        }
        else if (other.gameObject.layer == 10)
        {
            stopScaling = true;
        }
    }
}
