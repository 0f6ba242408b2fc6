/*
 * Keeps one persistent audio object. The first instance survives scene loads and creates the
 * loading menu; later copies destroy themselves. Short effects play as one-shots through this
 * object's own AudioSource, while music, round-up, goal and final time sounds have dedicated
 * sources. Every play method checks ControllerScript.isSoundOn, and most also skip while menu
 * music or the shared source is playing.
 */
using UnityEngine;

public class SoundEffectManager : MonoBehaviour {
	
	
	public AudioSource menuSound;
	public AudioSource roundUpSound;
	public AudioSource matchBgSound;
	public AudioSource goalCelebrationSound;
	public AudioSource finalTimeSound;
	
	
	//audio clips 
	public AudioClip goodSave; 
	public AudioClip whislteSound;
	public AudioClip passSound;
	public AudioClip kickSound;
	public AudioClip kick2; 
	public AudioClip skitSound; 
	public AudioClip metalSound; 
	public AudioClip deathSound; 
	public AudioClip eventSound;
	public AudioClip bellSoundClip;
	
	
	public AudioClip[] deathSoundClip;

	
	/// <summary>
	/// Static, so it stays set across scene loads while the object survives.
	/// </summary>
	static SoundEffectManager mInstance = null;
	
	/// <summary>
	/// Returns null until the first Awake has run.
	/// </summary>
	public static SoundEffectManager instance{
	
		get {
			return mInstance;
		}
	}
	
	public void Awake(){
		// A copy created by reloading a scene is destroyed, so LoadingMenu is created only once.
		if(mInstance == null){
			mInstance = this;
			//below code is very important. because it forces this class 
			//not to destroy on scene change
			DontDestroyOnLoad(this.gameObject);		
			Instantiate(Resources.Load("SubMenus/LoadingMenu"));		
						
		}else{
			Destroy(this.gameObject);		
		}

	}
	
	void Start () {	
		GameConstants.loadAllPlayerGymValues();
    }
	
	/// <summary>
	/// This jingle is skipped while menu music plays, as are match music, goal and final time
	/// sounds.
	/// </summary>
	public void playRoundUpSound(){
		if(ControllerScript.isSoundOn() && !menuSound.isPlaying){
			roundUpSound.Play();
		}
	}
	
	public void playMenuBackgroundSound(){
		if(ControllerScript.isSoundOn() && !menuSound.isPlaying){
			menuSound.Play();
		}
	}
	
	/// <summary>
	/// The stop methods ignore the sound setting, so they also silence sources that started before
	/// sound was turned off.
	/// </summary>
	public void stopMenuBackgroundSound(){
		menuSound.Stop();
	}	

	
	public void playMatchBackgroundSound(){
		if(ControllerScript.isSoundOn() && !menuSound.isPlaying){
			matchBgSound.Play();
		}
	}
	
	public void stopMatchBackgroundSound(){
		matchBgSound.Stop();
	}	

	void Update () {
	}
		
	/// <summary>
	/// The whistle and goodSave skip the isPlaying check, so they can overlap other clips.
	/// </summary>
	public void playWhislteSound(){
		if(ControllerScript.isSoundOn()){
			this.GetComponent<AudioSource>().PlayOneShot(whislteSound);					
		}
	}
	
	public void playPassSound(){
		// This sound is dropped while the shared source reports isPlaying; the kick, death, event,
		// skit and metal sounds follow the same rule.
		if(ControllerScript.isSoundOn() && !this.GetComponent<AudioSource>().isPlaying){
			this.GetComponent<AudioSource>().PlayOneShot(passSound);					
		}
	}
	
	public void playKickSound(){
		if(ControllerScript.isSoundOn() && !this.GetComponent<AudioSource>().isPlaying){
			this.GetComponent<AudioSource>().PlayOneShot(kickSound);					
		}
    }

    public void playPowerKickSound()
    {
        if (ControllerScript.isSoundOn() && !this.GetComponent<AudioSource>().isPlaying)
        {
            this.GetComponent<AudioSource>().PlayOneShot(kick2);
        }

    }
	
	public void playDeathSound(){
		if(ControllerScript.isSoundOn() && !this.GetComponent<AudioSource>().isPlaying){
			this.GetComponent<AudioSource>().PlayOneShot(deathSound);					
		}
	}
			
	public void playEventSound(){
		if(ControllerScript.isSoundOn() && !this.GetComponent<AudioSource>().isPlaying){
			this.GetComponent<AudioSource>().PlayOneShot(eventSound);					
		}
	}
	
	public void playSkitSound(){
		if(ControllerScript.isSoundOn() && !this.GetComponent<AudioSource>().isPlaying){
			this.GetComponent<AudioSource>().PlayOneShot(skitSound);					
		}
	}	

	public void playMetalSound(){
		if(ControllerScript.isSoundOn() && !this.GetComponent<AudioSource>().isPlaying){
			this.GetComponent<AudioSource>().PlayOneShot(metalSound);					
		}
	}	

	public void goodSaveSound(){
		if(ControllerScript.isSoundOn()){
			this.GetComponent<AudioSource>().PlayOneShot(goodSave);					
		}
	}	
	
	public void playGoalSound(){
		if(ControllerScript.isSoundOn() && !menuSound.isPlaying){
			goalCelebrationSound.Play();
		}
	}
	
	public void stopGoalSound(){
		goalCelebrationSound.Stop();
	}
	
	public void playFinalTimeSound(){
		if(ControllerScript.isSoundOn() && !menuSound.isPlaying){
			finalTimeSound.Play();
		}
	}
	
	public void stopFinalTimeSound(){
		finalTimeSound.Stop();
	}
	
}
