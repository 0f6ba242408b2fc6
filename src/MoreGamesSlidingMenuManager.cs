/*
 * Slides a side panel in and out with iTween. Opening freezes gameplay by setting Time.timeScale
 * to 0 and hides the match joystick; closing restores a time scale of 1 and shows the joystick
 * again. Every tween passes ignoretimescale, so the animations still run while time is stopped.
 * The panel's two extra buttons appear only after the slide-in completes, through the oncomplete
 * callback, and are hidden again on close.
 */
using UnityEngine;

public class MoreGamesSlidingMenuManager : MonoBehaviour
{
    public UISprite knobArrowSprite;
    public GameObject slidingBackground;
    public GameObject transparentBackgroudImage;
    public GameObject facebookButton;
    public GameObject rateUsButton;

    bool isMenuOpen;

    GameObject joystick;

    void Awake()
    {
        Debug.Log ("--->>> " + Application.loadedLevelName);
        // The joystick is looked up only in the match scene, and each later joystick access is
        // guarded by the same scene check.
        if(Application.loadedLevelName.Equals("Football_Match"))
        { 
            joystick = GameObject.FindGameObjectWithTag("MobileJoystick");
        }
        
        facebookButton.SetActive(false);
        rateUsButton.SetActive(false);
        // Starting closed also resets Time.timeScale to 1.
        closeSlidingMenu(true);

    }
    void Start()
    {

    }
    public void knobArrowButtonClicked()
    {
        
        if (isMenuOpen){			
		    closeSlidingMenu(true);
        }
        else{
            openSlidingMenu(true);
        }
    }
    public void facebookButtonClicked(){
    }
    public void rateusButtonClicked(){
		ControllerScript.hasUserRatedApp ();
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.basketball.league");
    }
    /// <summary>
    /// Passing false for animated makes the slide instant; the knob rotation always takes one
    /// second.
    /// </summary>
    void openSlidingMenu(bool animated){

        Time.timeScale = 0f;
        isMenuOpen = true;
        transparentBackgroudImage.SetActive(true);

        float time = 0.7f;
        if(!animated){
            time = 0.0f;
        }
        iTween.RotateTo(knobArrowSprite.gameObject,iTween.Hash("x",0,"y",0,"z",180,"Time",1,"isLocal",true,"ignoretimescale",true));

        // oncomplete calls displayOtherButtons on this object when the slide ends.
        iTween.MoveTo(slidingBackground, iTween.Hash("x",28.18f,"y",0,"z",0,"Time",time,"isLocal",true,"EaseType","easeOutBounce","oncomplete","displayOtherButtons","oncompletetarget",gameObject,"ignoretimescale",true));

        if(Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(false);
        }
    }
    void closeSlidingMenu(bool animated){
        
        Time.timeScale = 1f;
        isMenuOpen = false;
        transparentBackgroudImage.SetActive(false);
        facebookButton.SetActive(false);
        rateUsButton.SetActive(false);
        float time = 0.7f;
        if(!animated){
            time = 0.0f;
        }
        iTween.RotateTo(knobArrowSprite.gameObject,iTween.Hash("x",0,"y",0,"z",0,"Time",1,"isLocal",true,"ignoretimescale",true));
        iTween.MoveTo(slidingBackground, iTween.Hash("x",-334.9f,"y",0,"z",0,"Time",time,"isLocal",true,"EaseType","easeOutBounce","ignoretimescale",true));
        
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(true);
            
        }
    }
    void displayOtherButtons(){
        facebookButton.SetActive(true);
        rateUsButton.SetActive(true);
        
        // ScaleFrom grows each button from zero up to its current scale.
        iTween.ScaleFrom(facebookButton, iTween.Hash("x",0,"y",0,"z",0,"Time",0.6f,"isLocal",true,"ignoretimescale",true));
        iTween.ScaleFrom(rateUsButton, iTween.Hash("x",0,"y",0,"z",0,"Time",0.6f,"isLocal",true,"ignoretimescale",true));
    }

    /// <summary>
    /// Leaving with the menu open shows the match joystick again.
    /// </summary>
    void OnDestroy()
    {
        if (Application.loadedLevelName.Equals("Football_Match"))
        {
            joystick.SetActive(true);
        }
    }

}
