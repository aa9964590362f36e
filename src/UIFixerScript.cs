/*
 * Moves menu and HUD elements for screens close to square, once at startup. Only the local y of
 * each element is replaced with a fixed value; x and z are kept, and nothing moves back if the
 * aspect changes later.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIFixerScript : MonoBehaviour {

	public GameObject AchievementButton;
	public GameObject LeaderboardButton;
	public GameObject MuteButton;
	public GameObject UnmuteButton;
	public GameObject FBButton;
	public GameObject TwitterButton;
	public GameObject RateButton;
	public GameObject RollInstructions;
	public GameObject JumpInstructions;
	public Text FinalScore;
	public Text BestScore;
	public Text NewBest;
	public GameObject Title;
	
	// Use this for initialization
	void Start () {
		// Aspect is width over height, so this range catches 4:3 either way (1.33 landscape, 0.75
		// portrait) but not 16:9 (1.78 or 0.56), which keeps the scene's own layout.
		if(Camera.main.aspect < 1.5 && Camera.main.aspect > 0.66)
		{
			// Instructions
			RollInstructions.transform.localPosition = new Vector3(RollInstructions.transform.localPosition.x,-200,RollInstructions.transform.localPosition.z);
			JumpInstructions.transform.localPosition = new Vector3(JumpInstructions.transform.localPosition.x,-200,JumpInstructions.transform.localPosition.z);
			
			// Bottom Buttons
			AchievementButton.transform.localPosition = new Vector3(AchievementButton.transform.localPosition.x, -430,AchievementButton.transform.localPosition.z);
			LeaderboardButton.transform.localPosition = new Vector3(LeaderboardButton.transform.localPosition.x, -430, LeaderboardButton.transform.localPosition.z);
			MuteButton.transform.localPosition = new Vector3(MuteButton.transform.localPosition.x, -430, MuteButton.transform.localPosition.z);
			UnmuteButton.transform.localPosition = new Vector3(UnmuteButton.transform.localPosition.x, -430, UnmuteButton.transform.localPosition.z);
			
			// Title
			Title.transform.localPosition = new Vector3(Title.transform.localPosition.x,600,Title.transform.localPosition.z);
			
			// HUD
			FBButton.transform.localPosition = new Vector3(FBButton.transform.localPosition.x,100,FBButton.transform.localPosition.z);
			TwitterButton.transform.localPosition = new Vector3(TwitterButton.transform.localPosition.x,100,TwitterButton.transform.localPosition.z);
			RateButton.transform.localPosition = new Vector3(RateButton.transform.localPosition.x,100,RateButton.transform.localPosition.z);
			// Score texts go to -200 and -270, with NewBest at the same height as BestScore.
			FinalScore.transform.localPosition = new Vector3(FinalScore.transform.localPosition.x,-200,FinalScore.transform.localPosition.z);
			BestScore.transform.localPosition = new Vector3(BestScore.transform.localPosition.x,-270,BestScore.transform.localPosition.z);
			NewBest.transform.localPosition = new Vector3(NewBest.transform.localPosition.x,-270,NewBest.transform.localPosition.z);
			
		}
	}

}
