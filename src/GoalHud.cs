/*
 * Copies the static goal total and flag into the HUD on enable, with a banner ad shown while
 * enabled.
 */
using UnityEngine;

public class GoalHud : MonoBehaviour
{
void Start () {

}

public UILabel countryNameLabel;
public UILabel totalGoalsLabel;
public UISprite countryFlag;
public static string totalGoals;
public static string flag;

void OnEnable(){
	countryNameLabel.text = flag;
	totalGoalsLabel.text = totalGoals; 
	// flag serves as both the country name text and the flag sprite name.
	countryFlag.spriteName = flag;
	
	if(GameObject.FindGameObjectWithTag ("UI") && AdConstants.shoudDisplayAds()){
		GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().ShowBannerAd ();
	}
}
void OnDisable(){
	if(GameObject.FindGameObjectWithTag ("UI")){
		GameObject.FindGameObjectWithTag ("UI").GetComponent<AdController> ().HideBannerAd ();
	}
}

void Update ()
{

}
}
