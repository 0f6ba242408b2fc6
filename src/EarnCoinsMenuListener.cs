using UnityEngine;

public class EarnCoinsMenuListener : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//* When show reward video is clicked
	public void ShowRewardVideo()
	{
		// The reward state is reset before the ad is requested so a reward from an earlier video
		// is not reused.
		GameConstants.rewardCurrentState = GameConstants.AdRewardStates.Insufficient;
		GameObject adController = GameObject.FindGameObjectWithTag("UI");
		// Without an object tagged UI no ad is shown and nothing else happens.
		if(adController!=null)
		{
			AdConstants.currentState = AdConstants.States.OnRewarded;
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ChangeState();
		}
	}

	//* When back button is clicked
	public void backButtonClicked()
	{
		MenuManager.state = MenuManager.MenuState.MAIN_MENU;

		Instantiate(Resources.Load("Menus/MainMenu"));
		Destroy (transform.root.gameObject);
	}
}
