/*
 * Flashes the spike sprite with hitMaterial for 0.1 s of physics time whenever anything enters its
 * trigger, and marks a touching player as flashing.
 */
using UnityEngine;

public class PlantSpikes : MonoBehaviour
{
    private SpriteRenderer EnemySprite;
	public Material hitMaterial;
	public Material defaultMaterial;
	private bool hit;
	private float flashCounter = 0.1f;
    // Start is called before the first frame update
    void Start()
    {
        EnemySprite = GetComponent<SpriteRenderer>();
    }

    void FixedUpdate()
    {
        if(hit){
				if(flashCounter > 0){
					flashCounter -= Time.deltaTime;
					EnemySprite.material = hitMaterial;
				}else{
					hit = false;
					flashCounter = 0.1f;
					EnemySprite.material = defaultMaterial;
				}
			}
    }

    private void OnTriggerEnter2D(Collider2D other) {
        hit = true;
        // Only the player's flashActive is set here; no health is taken in this script.
        if(other.gameObject.tag == "Player"){
            other.gameObject.GetComponent<OruController>().flashActive = true;
        }
    }

}
