/*
 * Keeps the current score and the stored best, shows the best with a rank title, and fills the
 * game-over score texts. Awake checks a plain flag in PlayerPrefs to tell whether the best score
 * still sits in an older unencrypted key; Start then reads it once, migrating it into an encrypted
 * string through the PlayerPrefManager on the main camera. The best loaded in Start only changes
 * in End, which also saves a new best.
 */
using UnityEngine;
using UnityEngine.UI;

public class HUDScript : MonoBehaviour {

	private const string SCOREKEY = "DONTTOUCHTHIS";
	private const string SCORESTRINGKEY = "GOAWAY";
	private const string VERSIONTESTKEY = "RESETHISCORE";
	public Text finalscore;
	private Text finalscorebg;
	public Text bestScore;
	public Text newBest;
	private bool showscore;
	private bool gameEnded;
	private int playerScore;
	private int prevHiScore;
	public Text hiscoretext;
	private PlayerPrefManager customPlayerPref;
	private bool isOldBuild;


	// Use this for initialization
	void Awake () {
		customPlayerPref = Camera.main.GetComponent<PlayerPrefManager>();
		Debug.Log("RESET VAl"+PlayerPrefs.GetInt(VERSIONTESTKEY));

		// GetInt returns 0 for a missing key, so a first install is treated like an old build and
		// a best of 0 is migrated.
		if(PlayerPrefs.GetInt(VERSIONTESTKEY) != 1)
		{
			isOldBuild = true;
		}
	}

	public void Restart()
	{
		playerScore = 0;
		gameEnded = false;
		newBest.enabled = false;
	}

	void Start () {
		playerScore = 0;
		gameEnded = false;
		// Black copy of the score text, nudged right and down, used as a drop shadow; End writes
		// the score into both copies.
		finalscorebg =  Instantiate (finalscore, new Vector3 (finalscore.transform.position.x + 0.01f, finalscore.transform.position.y - 0.005f, finalscore.transform.position.z), Quaternion.identity) as Text;
		finalscorebg.color = Color.black;
		finalscorebg.text = "SCORE:";

		newBest.enabled = false;

		prevHiScore = ReadHiScore ();
		ShowHiscore (prevHiScore);

	}

	/// <summary>
	/// Rank steps every 10 points, from NOOB below 10 to GOD at 100 or more; for 47 the text reads
	/// "HISCORE: 47" then PALADIN.
	/// </summary>
	public void ShowHiscore(int score)
	{
		hiscoretext.text = "HISCORE: " + score;
		if(score >= 100)
		{
			hiscoretext.text+= "\nGOD";
		}
		else if(score >= 90)
		{
			hiscoretext.text+= "\nLEGEND";
		}
		else if(score >= 80)
		{
			hiscoretext.text+= "\nHERO";
		}
		else if(score >= 70)
		{
			hiscoretext.text+= "\nGRANDMASTER";
		}
		else if(score >= 60)
		{
			hiscoretext.text+= "\nMASTER";
		}
		else if(score >= 50)
		{
			hiscoretext.text+= "\nWARRIOR";
		}
		else if(score >= 40)
		{
			hiscoretext.text+= "\nPALADIN";
		}
		else if(score >= 30)
		{
			hiscoretext.text+= "\nKNIGHT";
		}
		else if(score >= 20)
		{
			hiscoretext.text+= "\nJOURNEYMAN";
		}
		else if(score >= 10)
		{
			hiscoretext.text+= "\nAPPRENTICE";
		}
		else
		{
			hiscoretext.text+= "\nNOOB";
		}
	}

	public void ShowNewBest()
	{
		newBest.enabled = true;
	}

	public int IncreaseScore(int amount)
	{
		playerScore += amount;
		// Shows the running score as the hiscore once it passes the stored best, but prevHiScore
		// itself is only raised in End.
		if(playerScore > prevHiScore)
		{
			ShowHiscore(playerScore);
		}
		return playerScore;
	}

	public int GetScore()
	{
		return playerScore;
	}

	private void WriteHiScore(int score)
	{
		customPlayerPref.SetString(SCORESTRINGKEY,""+score);
	}

	private int ReadHiScore()
	{
		int tempScore = 0;

		// Migration: the old plain integer is copied into the encrypted key, the flag is set to 1
		// and the old key deleted, so later launches take the else branch.
		if(isOldBuild)
		{
			tempScore = PlayerPrefs.GetInt(SCOREKEY);
			PlayerPrefs.SetInt(VERSIONTESTKEY,1);
			customPlayerPref.SetString(SCORESTRINGKEY,""+tempScore);
			PlayerPrefs.DeleteKey(SCOREKEY);
		}
		else if(!int.TryParse(customPlayerPref.GetString(SCORESTRINGKEY),out tempScore))
		{
			tempScore = 0;
		}
		
		return tempScore;
	}

	public int GetHiScore()
	{
		return prevHiScore;
	}

	public void End()
	{
		finalscorebg.text = "SCORE: "+ playerScore;
		finalscore.text = "SCORE: "+ playerScore;
		bestScore.text = "BEST: "+prevHiScore;
		//get hiscore
		if(playerScore > prevHiScore)
		{
			prevHiScore = playerScore;
			bestScore.text = "BEST: "+playerScore;

			WriteHiScore(playerScore);
		}
		
		gameEnded = true;
	}

}
