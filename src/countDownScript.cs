/*
 * A UI Text countdown from 10 to 0 that reloads the active scene once it passes 0. In each step
 * the number grows by 1.6 per frame and fades by 0.012 alpha per frame, then resets to its saved
 * size and full alpha when the next number appears. Enabling restarts it at 10; disabling resets
 * it and sets hide, which also pauses it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class countDownScript : MonoBehaviour
{
    bool state;
    Text count;
    public bool hide;
    
    public AudioClip countdownVoice;

    Vector2 CounterSize;

    float x;
    float y;

    /// <summary>
    /// The first number lasts 0.94 s and starts growing at once. Later numbers last 1.4 s.
    /// </summary>
    float delay = 0.94f;
    int number = 10;

    float alpha = 1.0f;
    
    void Start()
    {
        count = GetComponent<Text>();
        count.text = number+ "";
        state = false;
        CounterSize = GetComponent<RectTransform>().sizeDelta;
        x = CounterSize.x;
        y = CounterSize.y;
    }
    
    void Update()
    {
        if (!hide)
        {
            delay -= Time.deltaTime;
            if (delay < 0.0f)
            {
                // After this reset the number stays still for 0.46 s, until delay falls below
                // 0.94, and then grows for the remaining 0.94 s.
                delay = 1.4f;
                number--;
                // number runs 10 down to 0, and the step after 0 reloads the scene.
                if (number < 0)
                {
                    hide = true;
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
                    number = 10;
                }
                else
                {
                    ResetCountdown();
                }
                
            }
            else if (delay < 0.94f)
            {
                x += 1.6f;
                y += 1.6f;
                alpha -= 0.012f;
                GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
                count.color = new Color(255, 255, 255, alpha);
            }
        }
    }

    void ResetCountdown()
    {
        // ResetCountdown can run from OnEnable before Start has set count and read the size, so
        // the Text is null-checked and the size is only put back once Start has read it.
        if (count)
        {
            count.text = number + "";
            count.color = new Color(255, 255, 255, alpha);
            GetComponent<RectTransform>().sizeDelta = CounterSize;
        }
            
        // Restores the growth start and the full alpha for the next number.
        x = CounterSize.x;
        y = CounterSize.y;
        alpha = 1.0f;
    }

    void OnEnable()
    {
        delay = 0.94f;
        number = 10;
        ResetCountdown();
        hide = false;
    }

    void OnDisable()
    {
        ResetCountdown();
        number = 10;
        // hide keeps Update idle until OnEnable clears it.
        hide = true;
    }
}
