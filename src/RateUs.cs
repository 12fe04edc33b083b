/*
 * Manages a rating dialog whose panel children are a coin-reward prompt (0), a like prompt with
 * two alternate contents (1) and a rate prompt (2). Each Show method activates the panel, hides
 * every child, then enables one; the answer methods hide the panel and record choices through
 * SaveAndLoad.
 */
using UnityEngine;

public class RateUs : MonoBehaviour
{
    private GameObject panel;
    void Start()
    {
        
        panel = transform.Find("DialogPanel").gameObject;
        

        if(panel){
            panel.SetActive(false);
        }
		// The prompt is offered only after a nonzero score in slot 1 and while the player has
		// neither rated nor opted out.
		if(SaveAndLoad.savedGame[0].ScorePoints[1] > 0 && 
		!SaveAndLoad.savedGame[0].DoneRating == true && 
		!SaveAndLoad.savedGame[0].DoNotShowRateDialog == true){
            /*show the like us prompt after 0.5 sec, if you want to show just like "ShowLikeUsPrompt()" instead of iNvoke,
            but the new user might rate 1 or 2 stars, wotn be good, so once the user showed be interested just ask the user
            for rating .*/
			Invoke("ShowLikeUsPrompt", 0.5f);
		}

    }

    public void ShowLikeUsPrompt(){
        ShowPanel();
        // Clearing all children first keeps just one prompt visible.
        HideAllChilds();
        panel.transform.GetChild(1).gameObject.SetActive(true);
        panel.transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        panel.transform.GetChild(1).GetChild(1).gameObject.SetActive(false);
    }

    public void ShowFeedbackPrompt(){
        ShowPanel();
        HideAllChilds();
        panel.transform.GetChild(1).gameObject.SetActive(true);
        panel.transform.GetChild(1).GetChild(1).gameObject.SetActive(true);
        panel.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
    }

    public void ShowRateUsPrompt(){
        ShowPanel();
        HideAllChilds();
		panel.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void ShowCoinsRewardPrompt(){
        ShowPanel();
        HideAllChilds();
		panel.transform.GetChild(0).gameObject.SetActive(true);
    }

    void HideAllChilds(){
        for(int i = 0; i < panel.transform.childCount; i++){
			panel.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void HidePanel(){
		panel.SetActive(false);
    }

    public void ShowPanel(){
		panel.SetActive(true);
    }

	public void SendReport(){
		HidePanel();
		SendEmail();
	}
	void SendEmail (){
		string email = "feedback@studio.example";
		string subject = MyEscapeURL("");
		string body = MyEscapeURL("");
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
	}

	string MyEscapeURL (string url){
		// EscapeURL encodes spaces as +, which mail clients keep literally, so they become %20.
		return WWW.EscapeURL(url).Replace("+","%20");
	}

	/// <summary>
	/// Declining feedback counts as opting out of the dialog.
	/// </summary>
	public void NotSendReport(){
		HidePanel();
		SaveAndLoad.SetDoNotShowRate();
	}

	public void RateTheApp(){
		HidePanel();
		Application.OpenURL("market://details?id=" + "YOUR_APP_ID");
		// Marking the rating done stops the Start check from offering the prompt again.
		SaveAndLoad.SetDoneRating();
	}

	/// <summary>
	/// Records nothing, so the prompt can appear again on a later Start.
	/// </summary>
	public void RateLater(){
		HidePanel();
	}

	public void DoNotShowAgain(){
		HidePanel();
		SaveAndLoad.SetDoNotShowRate();
	}

}
