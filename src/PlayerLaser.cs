using UnityEngine;

public class PlayerLaser : MonoBehaviour
{
    public bool enemy;
    private float maxScale = 30f;
    private float scale = 1f;


    // Start is called before the first frame update
    void Start()
    {
        if (enemy){
            maxScale = 45f;
        }
    }

    void FixedUpdate()
    {
        laser beam = GetComponent<laser>();
        if(scale < maxScale && !(beam && beam.stopScaling)){
            // Grows 100 units per second up to maxScale, so a 30-wide beam takes about 0.29 s,
            // just under its 0.3 s lifetime; it stops where its laser meets ground or a wall.
            scale += 100f * Time.deltaTime;
        }

        // Called every step but the first scheduled destroy still removes the beam about 0.3 s
        // after spawn.
        Destroy(gameObject, 0.3f);

        transform.localScale = new Vector3(scale, 1, 1);
        
    }
}
