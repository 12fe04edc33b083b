/*
 * Treats this object's last child as a settings menu. Escape switches between showing only that
 * child and showing every other child. Each frame, the cancel icons mirror whether music is muted
 * and whether sound is off in SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreen : MonoBehaviour
{
    public GameObject MusicCancelIcon, AudioCancelIcon;
    void Start()
    {
        // The screen starts with the settings menu hidden and all other children shown.
        HidePrompt();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Whether the last child is active decides if Escape closes or opens the menu.
            if (transform.GetChild(transform.childCount - 1).gameObject.active)
            {
                HidePrompt();
            }
            else
            {
                ShowPrompt();
            }
        }
        setCancelIconOnSettings();
    }
    void setCancelIconOnSettings(){
        if(SoundManager.instance.IsMusicMuted()){
            MusicCancelIcon.SetActive(true);
        }else{
            MusicCancelIcon.SetActive(false);
        }
        if(!SoundManager.instance.audioSound){
            AudioCancelIcon.SetActive(true);
        }else{
            AudioCancelIcon.SetActive(false);
        }
    }
    //active settings menu
    void ShowPrompt()
    {

        // Every child is hidden, then the last one is shown again, leaving only the menu visible.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);

        }
        transform.GetChild(transform.childCount - 1).gameObject.SetActive(true);

    }

    //hide settings menu
    public void HidePrompt()
    {

        // Every child is shown, then the last one is hidden again, leaving everything except the
        // menu visible.
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);

        }
        transform.GetChild(transform.childCount - 1).gameObject.SetActive(false);

    }

    public void ExitApplication()
    {
        Application.Quit();
    }
}
