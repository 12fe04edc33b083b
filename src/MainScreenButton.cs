/*
 * Makes a button show or hide its first child on each click. The social handlers open a profile
 * page and hide that child, and the sound and music handlers pass the toggle to SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RequireComponent makes sure a Button exists; the property looks it up again on each access.
/// </summary>
[RequireComponent(typeof(Button))]
public class MainScreenButton : MonoBehaviour
{
    Button button { get { return GetComponent<Button>(); } }
    void Start()
    {
        // The toggle listener is added in code at Start, on top of any handlers set in the
        // inspector.
        button.onClick.AddListener(() =>
        {
            toggleIcons();
        });

    }

    void toggleIcons()
    {
        if (transform.GetChild(0).gameObject.active)
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
        else
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }
    }

    public void FacebookButton(){
		Application.OpenURL ("https://www.facebook.com/examplestudio/");
        transform.GetChild(0).gameObject.SetActive(false);

	}

	public void TwitterButton(){
		Application.OpenURL ("https://twitter.com/example_studio");
        transform.GetChild(0).gameObject.SetActive(false);
	}

	public void InstagramButton(){
        Application.OpenURL ("https://instagram.com/examplestudio/");
        transform.GetChild(0).gameObject.SetActive(false);
	}

    public void ToggleSound(){
        SoundManager.instance.ToggleGameSound();
    }
    public void ToggleMusic(){
        SoundManager.instance.ToggleGameMusic();
    }
}
