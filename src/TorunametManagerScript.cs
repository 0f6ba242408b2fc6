/*
 * Keeps one persistent object for tournament mode and, on first creation, draws a random opponent
 * into ControllerScript.team2. Awake destroys the object outside tournament mode, and any second
 * copy.
 */
using UnityEngine;
using System.Collections;

public class TorunametManagerScript : MonoBehaviour {
	
	public static int depthOfTournament = 3;
	
	private static TorunametManagerScript mInstance=null;
	
	/// <summary>
	/// Team names already drawn; created in Awake only for the kept instance.
	/// </summary>
	private System.Collections.ArrayList arrayOfTeams;
	
	public int tournamentProgressStatus = 1;
	
	/// <summary>
	/// Logs when read before an instance exists, then still returns null.
	/// </summary>
	public static TorunametManagerScript instance{
		get{
			if(mInstance==null){
				Debug.Log ("Instance is null");
			}
			return mInstance;
			
		}
	
	}
	
	public void Awake(){
		// Checked before the singleton logic, so no instance is registered outside tournament
		// mode.
		if (!ControllerScript.isTorunament) {
			Destroy(this.gameObject);
			return;
		}		
		if (mInstance == null) {
			mInstance = this;
			arrayOfTeams = new System.Collections.ArrayList ();
			Debug.Log ("DontDestroyOnLoad");
			DontDestroyOnLoad (this.gameObject);
			selectRandomTeamsForTournament ();
		} else {
			Debug.Log("DESTROY");
			Destroy (this.gameObject);
		}
	}
	
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {	
	}
	
	/// <summary>
	/// Random.Range with ints excludes the upper bound, giving indices 0 to 8. A team already drawn
	/// or equal to team1Name makes the method call itself again to redraw.
	/// </summary>
	public void selectRandomTeamsForTournament(){
		string[] tournamentArray = ControllerScript.getArrayOfTopInternationalTeams;
		int index = Random.Range(0,9);
		string randomTeam = tournamentArray[index];
		if(!arrayOfTeams.Contains(randomTeam) && !randomTeam.Equals(ControllerScript.team1Name)){
			arrayOfTeams.Add(randomTeam);
			ControllerScript.team2 = index;
			Debug.Log(ControllerScript.team1 + " VS " + ControllerScript.team2);	
		}else{
			selectRandomTeamsForTournament();
		}	
	}
}
