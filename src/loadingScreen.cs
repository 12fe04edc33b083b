/*
 * Animates a "Loading" label with zero to three dots, each shown for 0.3 s, over a repeating 1.2 s
 * cycle counted down by delay.
 */
using UnityEngine;
using UnityEngine.UI;

public class loadingScreen : MonoBehaviour
{
    Text loading;
    float delay = 1.2f;
   
    void Start()
    {
        loading = GetComponent<Text>();
    }
    void Update()
    {
        delay -= Time.deltaTime;
        if (delay > 0.9f)
        {
            loading.text = "Loading";
        }
        else if (delay > 0.6f)
        {
            loading.text = "Loading.";
            
        }
        else if (delay > 0.3f)
        {
            loading.text = "Loading..";
           
        }
        else if (delay > 0)
        {
            loading.text = "Loading...";
           
        }
        else if (delay < 0)
        {
            // When delay is exactly 0 no branch runs. Once it goes negative it restarts at 1.2,
            // and the text keeps its three dots for that frame.
            delay = 1.2f;
        }

    }

}
