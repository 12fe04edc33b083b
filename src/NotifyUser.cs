/*
 * Runs a tutorial trigger. On the player's first entry it shows Message as a time-stopping command
 * through PauseScript and sets the control buttons for this type blinking, while a negative type
 * shows a secret-area notice instead. Click listeners added at start stop that blinking once the
 * matching button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotifyUser : MonoBehaviour {

	public GameObject MainCam,Left,Right,Power,Jump;
	public string Message;
	public bool oneTime;
	public int type;
	public bool ButtonPressed;

	void Start(){
		// Listeners are added only for types 1 to 4, and each passes its own button number, 1 to
		// 4, into StopButtonBlinking.
		if (type > 0 && type<5) {
			if(Left){
				Left.GetComponent<Button>().onClick.AddListener(()=> StopButtonBlinking(1)); 
			}
			
			if(Right){
				Right.GetComponent<Button>().onClick.AddListener(()=> StopButtonBlinking(2)); 
			}
			
			if(Power){
				Power.GetComponent<Button>().onClick.AddListener(()=> StopButtonBlinking(3)); 
				
			}
			
			if(Jump){
				Jump.GetComponent<Button>().onClick.AddListener(()=> StopButtonBlinking(4)); 
			}
			
			
			
		}
	}

	void StopButtonBlinking(int buttonSeq){
		switch(type){
		case 1:
			if(buttonSeq==1 || buttonSeq==2){
				Left.GetComponent<ControlButtonBlink>().StopBlinking();
				Right.GetComponent<ControlButtonBlink>().StopBlinking();
			}
			break;
		case 2:
			if(buttonSeq==4){
				Jump.GetComponent<ControlButtonBlink>().StopBlinking();
			}
			break;
		case 3:
			if(buttonSeq==3){
				Power.GetComponent<ControlButtonBlink>().StopBlinking();
			}
			break;
		case 4:
			// Type 4 blinks both Right and Jump, but only a Jump press (4) stops them, so pressing
			// Right alone leaves both blinking.
			if(buttonSeq==4){
				Right.GetComponent<ControlButtonBlink>().StopBlinking();
				Jump.GetComponent<ControlButtonBlink>().StopBlinking();
			}
			break;
		default:
			break;
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "Player" && !oneTime) {
			oneTime=true;
			if(type>=0){
				// An empty Message skips the command popup but still starts the blinking below.
				if(!Message.Equals(string.Empty)){
					MainCam.GetComponent<PauseScript>().showCommand(Message);
				}
				switch (type) {
				case 1:
					Left.GetComponent<ControlButtonBlink>().startBlink=true;
					Right.GetComponent<ControlButtonBlink>().startBlink=true;
					break;
				case 2:
					Jump.GetComponent<ControlButtonBlink>().startBlink=true;
					break;
				case 3:
					Power.GetComponent<ControlButtonBlink>().startBlink=true;
					break;
				case 4:
					Right.GetComponent<ControlButtonBlink>().startBlink=true;
					Jump.GetComponent<ControlButtonBlink>().startBlink=true;
					break;
					
				default:
					break;
				}
			}
			else if(type<0){
				MainCam.GetComponent<PauseScript>().showNotify("Secret Area!");
			}
		
		}
	}
}
