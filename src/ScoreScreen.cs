/*
 * Shows end-of-level results: after a 0.2 s pause, three sliders fill in turn for coins, rescued
 * prisoners and killed enemies, each earning its mark at a threshold, then the score counts up to
 * its final value and three buttons unlock. Start computes the fractions, labels and high-score
 * flag from GameManager; FixedUpdate advances one phase per step, with the bar flags, done and
 * blinkCheck each latching once.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScoreScreen : MonoBehaviour
{
    private int level;
    public Text coinsCount;
	public Text LevelScore;
    public Text TotalCoinsCount;
    public GameObject coinsBar;
    public GameObject rescueBar;
    public GameObject killBar;
	private int score;
	private float delay = 0.1f;
	private float timeDelay = 0.2f;
	private float coinsCollectPercentage;
	private float rescuePercentage;
	private float killingPercentage;
	private bool coinBarAnim;
	private bool rescueBarAnim;
	private bool killBarAnim;
	private bool done;
	public GameObject HighScore;
	public AudioClip coinSound;
	public AudioClip popSound;
	private bool NewHighScore;
	public AudioClip ScoreCalSound;
	public GameObject levelStone;
	private bool blinkCheck;


    void Start()
    {	
		
		// With sound off the screen's own source is kept from playing.
		if(SoundManager.instance.audioSound == false){
			GetComponent<AudioSource>().playOnAwake = false;
			GetComponent<AudioSource>().Pause();

		}
		coinBarAnim = false;
		rescueBarAnim = false;
		killBarAnim = false;

		// The level index is the scene's build index minus 2, the same offset the prisoner count
		// uses.
		level = SceneManager.GetActiveScene().buildIndex-2;
		
		if(GameManager.instance.ScorePoints[level] < GameManager.instance.currentScore){
			
			// A previous best of 0 means no earlier clear, so only beating a nonzero best counts
			// as a new high score.
			if(GameManager.instance.ScorePoints[level] !=0){
				NewHighScore = true;
				
			}
			
			GameManager.instance.ScorePoints[level] = SaveAndLoad.savedGame[0].ScorePoints[level];
		}


		HighScore.SetActive(false);
		// Each bar's fourth child is its mark, hidden until the bar earns it.
		coinsBar.transform.GetChild(3).gameObject.SetActive(false);
		rescueBar.transform.GetChild(3).gameObject.SetActive(false);
		killBar.transform.GetChild(3).gameObject.SetActive(false);	

		coinsBar.GetComponent<Slider>().value = 0;
		rescueBar.GetComponent<Slider>().value = 0;
		killBar.GetComponent<Slider>().value = 0;
		
		levelStone.transform.GetChild(level).gameObject.SetActive(true);

		// The count-up starts 50 below the final score, so it takes 50 physics steps; with a score
		// of 0 it stays 0 and finishes at once.
		if(GameManager.instance.currentScore > 0)
			score = GameManager.instance.currentScore - 50;
		
		LevelScore.text = 0 + "";

		transform.GetChild(0).GetChild(0).gameObject.GetComponent<Button>().interactable = false;
        transform.GetChild(0).GetChild(1).gameObject.GetComponent<Button>().interactable = false;
        transform.GetChild(0).GetChild(2).gameObject.GetComponent<Button>().interactable = false;

        coinsCollectPercentage = (float)GameManager.instance.LevelCoins / GameManager.instance.TotalLevelCoins;
		// Collected coins can exceed the total, so the fraction is capped at 1.
		if(coinsCollectPercentage > 1){
			coinsCollectPercentage = 1f;
		}

		// A level with no prisoners (or, below, no enemies) counts as full, as its star does.
		rescuePercentage = GameManager.instance.TotalPrisoners[level] == 0 ? 1f : (float)GameManager.instance.LevelPrisoners[level] / GameManager.instance.TotalPrisoners[level];
		// Kills are capped at the total so the label and fraction never read over full.
		if(GameManager.instance.KilledEnemies[level] > GameManager.instance.TotalEnemies[level]){
			GameManager.instance.KilledEnemies[level] = GameManager.instance.TotalEnemies[level];
		}
		killingPercentage = GameManager.instance.TotalEnemies[level] == 0 ? 1f : (float)GameManager.instance.KilledEnemies[level] / GameManager.instance.TotalEnemies[level];

		// Coins show as a truncated percentage: 0.756 reads 75/100.
		coinsBar.transform.GetChild(1).gameObject.GetComponent<Text>().text = ((int) (coinsCollectPercentage * 100)) + "/" +"100";
		rescueBar.transform.GetChild(1).gameObject.GetComponent<Text>().text = 
		GameManager.instance.LevelPrisoners[level] + "/" + GameManager.instance.TotalPrisoners[level];
		killBar.transform.GetChild(1).gameObject.GetComponent<Text>().text = 
		GameManager.instance.KilledEnemies[level] + "/" + GameManager.instance.TotalEnemies[level];
	}

			
	void FixedUpdate(){
        coinsCount.text = GameManager.instance.LevelCoins + "";
        // timeDelay counts down 0.2 s before any animation.
        timeDelay -= Time.deltaTime;
		if(timeDelay < 0){

			if(SoundManager.instance.audioSound){
				if(!done){
					// The coin bar's source is started and paused at once so each phase can
					// UnPause it as a fill sound and Pause it when its bar stops.
					GetComponent<AudioSource>().Play();
					coinsBar.GetComponent<AudioSource>().Play();
					coinsBar.GetComponent<AudioSource>().Pause();
					done = true;
				}
			}
			if(!coinBarAnim){
				coinsBar.GetComponent<AudioSource>().UnPause();
				// Each step adds 0.03, so an empty bar passes 1 on the 34th step; the fill stops
				// at the first value at or above the fraction.
				coinsBar.GetComponent<Slider>().value += 0.03f;
				
				if(coinsBar.GetComponent<Slider>().value >= coinsCollectPercentage){
					coinBarAnim = true;
					coinsBar.GetComponent<AudioSource>().Pause();
				
					// Coins earn their mark at 80 percent; rescues and kills below need exactly
					// full.
					if(coinsCollectPercentage >= 0.8f)
					{
						coinsBar.transform.GetChild(3).gameObject.SetActive(true);
						if(SoundManager.instance.audioSound){
							AudioSource.PlayClipAtPoint(coinSound, transform.position, 1f);
						}
						
					}
				}
			}else if(!rescueBarAnim){
				
				// The main source is switched to the score-count sound and left paused, ready for
				// the count phase to UnPause.
				GetComponent<AudioSource>().clip = ScoreCalSound;
				GetComponent<AudioSource>().Play();
				GetComponent<AudioSource>().Pause();
				coinsBar.GetComponent<AudioSource>().UnPause();
				rescueBar.GetComponent<Slider>().value += 0.03f;
				if(rescueBar.GetComponent<Slider>().value >= rescuePercentage){
				rescueBarAnim = true;
				coinsBar.GetComponent<AudioSource>().Pause();
					if(rescuePercentage == 1){
						rescueBar.transform.GetChild(3).gameObject.SetActive(true);
						if(SoundManager.instance.audioSound){
							AudioSource.PlayClipAtPoint(coinSound, transform.position, 1f);
						}
					}
				}

			}else if(!killBarAnim){
				
				coinsBar.GetComponent<AudioSource>().UnPause();
				killBar.GetComponent<Slider>().value += 0.03f;
				if(killBar.GetComponent<Slider>().value >= killingPercentage){
				killBarAnim = true;
				coinsBar.GetComponent<AudioSource>().Pause();
					if(killingPercentage == 1){
						killBar.transform.GetChild(3).gameObject.SetActive(true);
						if(SoundManager.instance.audioSound){
							AudioSource.PlayClipAtPoint(coinSound, transform.position, 1f);
						}
					}
				}
			}else{
				// One point per step until the final score, then the high-score badge if it was
				// earned.
				if(score < GameManager.instance.currentScore){
					if(SoundManager.instance.audioSound){
					GetComponent<AudioSource>().UnPause();

					}
					score += 1;
					LevelScore.text = score + "";
				}else{

					if(NewHighScore){
						HighScore.SetActive(true);
					}
				}
				if(score == GameManager.instance.currentScore){
					// blinkCheck makes the unlock, blinking and pop sound happen once.
					if(!blinkCheck){
						GetComponent<AudioSource>().Pause();
						transform.GetChild(0).GetChild(0).gameObject.GetComponent<Button>().interactable = true;
						transform.GetChild(0).GetChild(0).gameObject.GetComponent<Blink>().StartBlinking();
						transform.GetChild(0).GetChild(1).gameObject.GetComponent<Button>().interactable = true;
						transform.GetChild(0).GetChild(1).gameObject.GetComponent<Blink>().StartBlinking();
						transform.GetChild(0).GetChild(2).gameObject.GetComponent<Button>().interactable = true;
						transform.GetChild(0).GetChild(2).gameObject.GetComponent<Blink>().StartBlinking();

						if(SoundManager.instance.audioSound){
							AudioSource.PlayClipAtPoint(popSound, GameManager.instance.mainCamPosition, 1f);
						}
						blinkCheck = true;
					}
				}
			}
		}
			
	}
}
