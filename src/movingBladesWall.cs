using UnityEngine;

/// <summary>
/// Blade wall that chases the player once touched: it moves quickly when more than 10 units behind,
/// slower when close, and resets after 105 units.
/// </summary>
public class movingBladesWall : MonoBehaviour
{
    public GameObject player;
    public bool start;
    float x;
    float startPos;
    void Start()
    {
        x = transform.position.x;
        startPos = x;
    }

    // Update is called once per frame
    void Update()
    {
        if (start)
        {
            if (Mathf.Abs(player.transform.position.x - transform.position.x) > 10)
            {
                // The speed is per frame, so the wall moves faster at higher frame rates.
                x += 0.07f;
            }
            else
            {
                x += 0.04f;
            }
            transform.position = new Vector2(x, transform.position.y);

            if (transform.position.x > startPos + 105)
            {
                ResetPos();
            }
            //if player died
            if (player.GetComponent<OruController>().health <= 0)
            {
                // Scheduled once while the player is dead: the wall resets 4 s after the death.
                if (!IsInvoking("ResetPos"))
                    Invoke("ResetPos", 4);
            }
        }
    }
    void ResetPos()
    {
        transform.position = new Vector2(startPos, transform.position.y);
        
        start = false;
        x = startPos;
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        //if player hit wall
        if (other.gameObject.tag == "Player")
        {
            start = true;
        }
    }
}
