/*
 * A ground block that falls after being touched by a layer 12 object. 0.5 s after the touch its
 * Rigidbody2D stops being kinematic, so physics drops it. After fallTime more seconds it is
 * frozen, made kinematic again and put back at its start position and rotation.
 */
using UnityEngine;

public class FallingGroundBlock : MonoBehaviour
{
    bool hit = false;
    bool replace = false;
    Vector2 pos;
    Vector3 rot;
    public float fallTime = 2.0f;
    private Rigidbody2D Rb;

    float time;
    float delay = 0.5f;

    void Start()
    {
        // The start pose is saved for the reset.
        pos = transform.position;
        rot = transform.eulerAngles;
        Rb = GetComponent<Rigidbody2D>();
        // Keeps the configured fall time so the countdown can be restored after each reset.
        time = fallTime;
    }

    void FixedUpdate()
    {
        if(hit)
        {
            delay -= Time.deltaTime;
        }
        else if(replace)
        {
            fallTime -= Time.deltaTime;
            if(fallTime < 0.0f)
            {
                Rb.velocity = Vector3.zero;
                Rb.isKinematic = true;
                Rb.angularVelocity = 0.0f;
                transform.eulerAngles = rot;
                transform.position = pos;
                fallTime = time;
                replace = false;
            }
        }
        // This check sits outside the branches but only passes after the hit branch has counted
        // delay below zero.
        if(delay < 0.0f)
        {
            delay = 0.5f;
            // Turning off kinematic hands the block to physics so it drops.
            Rb.isKinematic = false;
            hit = false;
            replace = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 12)
        {
            hit = true;
        }
    }
}
