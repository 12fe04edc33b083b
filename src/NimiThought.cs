/*
 * Shows one child of a shared thought canvas the first time the player enters this trigger, after
 * hiding all its siblings, then hides it after a delay. Thought 4 instead swaps to child 5 and
 * hides that 1.5 seconds later.
 */
using UnityEngine;

public class NimiThought : MonoBehaviour {

	public GameObject ThoughtCanvas;
	public int thoughtNumber;
	private bool done;

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" && !done) {
			done=true;
			int count=ThoughtCanvas.transform.childCount;
			for(int i=0;i<count;++i){
				ThoughtCanvas.transform.GetChild(i).gameObject.SetActive(false);
			}
			ThoughtCanvas.transform.GetChild(thoughtNumber).gameObject.SetActive(true);
			if(thoughtNumber==2){
				// Thoughts 2 and 3 stay up two seconds, and all others stay up 1.5.
				Invoke("HideThought",2f);
			}else if(thoughtNumber==3){
				Invoke("HideThought",2f);
			}
			else
				Invoke("HideThought",1.5f);
		}
	}

	private void HideThought(){
		if (thoughtNumber == 4) {
			ThoughtCanvas.transform.GetChild(4).gameObject.SetActive(false);
			ThoughtCanvas.transform.GetChild(5).gameObject.SetActive(true);
			Invoke("hideLast",1.5f);
		} else {
			ThoughtCanvas.transform.GetChild(thoughtNumber).gameObject.SetActive(false);
		}
	}
	
	private void hideLast(){
		ThoughtCanvas.transform.GetChild (5).gameObject.SetActive(false);
	}
}
