/*
 * Shows a conversation one sentence at a time. StartDialogue fills a queue from a Dialogue and
 * opens the panel animation. Each DisplayNextSentence call dequeues one sentence, picks its
 * speaker and types it out one character per frame in a coroutine. When the queue is empty,
 * EndDialogue closes the panel and hides the parent object two seconds later; in scene 12 this
 * also loads scene 2. The attached AudioSource plays while text is typing and pauses at the end of
 * each sentence. StartDialogue must run before DisplayNextSentence, because the queue is created
 * there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour {
    
	public AudioClip powerUpSound;
	public Text nameText;
	public Text dialogueText;
	public Animator animator;
	public GameObject nimi;
	string person1;
	string person2;
	public PauseScript pause;

	private Queue<string> DialogueSentences;
	private string sentence;
	private bool done;

	private void Start()
	{
		// Keeps the typing sound silent until a dialogue starts.
		GetComponent<AudioSource>().Pause();
	}
	public void StartDialogue(Dialogue dialogue)
	{
		DialogueSentences = new Queue<string>();
		if(pause)
			pause.controlsVisible = false;
		animator.SetBool("isOpen", true);

		nameText.text = dialogue.name1;
		person1 = dialogue.name1;
		person2 = dialogue.name2;

		DialogueSentences.Clear();
		foreach (string sentence in dialogue.sentences)
		{
			DialogueSentences.Enqueue(sentence);
		}
		DisplayNextSentence();
		GetComponent<AudioSource>().Play();

	}

	public void DisplayNextSentence ()
	{
		GetComponent<AudioSource>().UnPause();

		if(DialogueSentences.Count == 0)
		{
			EndDialogue();
			return;
        }
		sentence = DialogueSentences.Dequeue();
		// A leading "0" marks a sentence spoken by name2: the marker is stripped, nimi is shown
		// and the second name is used. Any other sentence uses name1. Every sentence needs at
		// least one character for Substring(0, 1).
		if(sentence.Substring(0, 1).Equals("0")) {
			sentence = sentence.Substring(1);
			nimi.SetActive(true);
			nameText.text = person2;

		}
		else{
			nimi.SetActive(false);
			nameText.text = person1;

		}
		// Stopping running coroutines cuts off a sentence that is still typing, so a skip starts
		// the next sentence on a freshly cleared text field.
		StopAllCoroutines();
		StartCoroutine(TypeSentence(sentence));
	}

	IEnumerator TypeSentence(string sentence)
	{
		dialogueText.text = string.Empty;
		int i = 1;
		foreach(char letter in sentence.ToCharArray())
		{
			// i starts at 1, so this branch runs on the last character: for "Hi", i reaches 2 on
			// 'i'.
			if(i == sentence.Length)
			{
				GetComponent<AudioSource>().Pause();
				// In scene 12, when one sentence is left (or none, when the one before was skipped
				// before it was typed out), the player is lifted 1.2 units and powered up; done
				// keeps this to once.
				if(GameManager.instance.GetSceneCount() == 12   &&   DialogueSentences.Count <= 1  &&  !done)
				{
					done = true;
					GameObject player = GameObject.FindGameObjectsWithTag("Player")[0];
					player.transform.position =  new Vector2(player.transform.position.x, player.transform.position.y+1.2f);
					player.GetComponent<Animator>().SetTrigger("powerup");
					AudioSource.PlayClipAtPoint(powerUpSound, new Vector3(transform.position.x, transform.position.y, -10f), 1f);
				}
			}
			i++;
			dialogueText.text += letter;
			yield return null;
		}
	}

	void EndDialogue()
	{
		GetComponent<AudioSource>().Pause();
		if(pause)
			pause.controlsVisible = true;
		animator.SetBool("isOpen", false);
		// The 2 s delay lets the close animation play before hideChatPanel disables the parent
		// object.
		Invoke("hideChatPanel", 2f);
	}

	void hideChatPanel()
	{
		transform.parent.gameObject.SetActive(false);
		if(GameManager.instance.GetSceneCount() == 12) {
			GameManager.instance.showAd = false;
			GameManager.instance.LoadTheScene(2);
		}
	}

}
