/*
 * Sets up one level-select entry from saved data. It shows a lock over the entry unless the level
 * is unlocked, writes the level's score into Number, and turns on as many of the three stars as
 * LevelStars records.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelMenu : MonoBehaviour
{
    public int level;
    public GameObject star1;
    public GameObject star2;
    public GameObject star3;
    public GameObject LockedStone;
    public Text Number;
    int score;
    void Start()
    {
        // level indexes ScorePoints and LevelStars, so level 0 is always unlocked and level n
        // needs ScorePoints[n-1] above zero.
        if (level > 0 && SaveAndLoad.savedGame[0].ScorePoints[level - 1] <= 0)
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            // LockedStone is set after the loop, so the loop cannot override its state.
            LockedStone.SetActive(true);
        }
        else
        {
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            LockedStone.SetActive(false);
        }
        star1.SetActive(false);
        star2.SetActive(false);
        star3.SetActive(false);
        Number.text = SaveAndLoad.savedGame[0].ScorePoints[level] + string.Empty;
        // Star values other than 1, 2 or 3 leave every star hidden.
        if (SaveAndLoad.savedGame[0].LevelStars[level] == 1)
        {
            star1.SetActive(true);

        }
        else if (SaveAndLoad.savedGame[0].LevelStars[level] == 2)
        {
            star1.SetActive(true);
            star2.SetActive(true);
        }
        else if (SaveAndLoad.savedGame[0].LevelStars[level] == 3)
        {
            star1.SetActive(true);
            star2.SetActive(true);
            star3.SetActive(true);
        }
    }
}
