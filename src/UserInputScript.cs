using UnityEngine;
using UnityEngine.EventSystems;

public class UserInputScript : MonoBehaviour {

	private GameControllerScript gc;
	private bool pressedButton;
	private bool listening=true;
	
	// Use this for initialization
	void Awake () {
	
		gc = GameObject.FindGameObjectWithTag("GC").GetComponent<GameControllerScript>();
	}

	public void StopListening()
	{
		listening = false;
	}

	public void StartListening()
	{
		listening = true;
	}

	// Update is called once per frame
	void Update () {
		// While not listening, even Escape is ignored.
		if(!listening) return;
	
		// On Android, Unity reports the back button as Escape.
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		
		if(Input.touchCount > 0)
		{
			for(int i=0;i<Input.touchCount;i++)
			{
				// A touch that starts on a UI object tagged Button sets pressedButton. Its release
				// is then not taken as a tap on the game.
				if(Input.GetTouch(i).phase == TouchPhase.Began)
				{
					if(EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
					{
						GameObject buttonpressed = EventSystem.current.currentSelectedGameObject;
						if(buttonpressed != null && buttonpressed.gameObject.transform.tag == "Button")
						{
							pressedButton = true;
						}
					}
				}
				else if(Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					if(pressedButton == true)
					{
						pressedButton = false;
						// Returning leaves Update, so other touches ending in the same frame are
						// skipped.
						return;
					} 
					// A tap starts the game from the menu and restarts it after game over. Taps in
					// any other state do nothing.
					int state = gc.GetGameState();
					if(state == GameControllerScript.NOTSTARTED){
					    gc.StartGame();
					}
					else if(state == GameControllerScript.GAMEOVER){
						gc.RestartGame();
					}
				}
			}
		}
	}
}
