/*
 * Shows lifetime match and daily challenge stats, then animates a win rate slider from zero up to
 * the player's win percentage. Start computes the target once. Update then raises the slider by
 * 0.005 per frame, updates both percentage labels and plays a tick sound at each step. Once the
 * target is reached, it removes the AudioSource.
 */
using UnityEngine;

public class PlayerAchievementsMenu : MonoBehaviour
{

    public UILabel totalMatchesWonLabel;
    public UILabel totalMatchesPlayedLabel;
    public UILabel winRateLabel;
    public UILabel dailyChallengeLabel;
    public UILabel percentageSliderLabel;
    public UISlider progressSlider;
    public AudioClip progressIncreaseSound;

    float winPercentage;
    bool isSoundEnabled;
    // Use this for initialization
    void Start()
    {
        isSoundEnabled = ControllerScript.isSoundOn();
        progressSlider.value = 0f;

        float matchesWon = GameConstants.totalNumberOfMatchesWon();
        float matchesPlayed = GameConstants.totalNumberOfMatchesPlayed();
        dailyChallengeLabel.text = GameConstants.getTotalWinsChallenges() + "/" + GameConstants.getTotalPlayedChallenges();
        if (matchesPlayed > 0f)
        {
            // The counts are floats, so the division is not truncated: 7 won out of 20 played
            // gives 35.
            winPercentage = (matchesWon / matchesPlayed) * 100;
            totalMatchesWonLabel.text = "" + matchesWon;
            totalMatchesPlayedLabel.text = "" + matchesPlayed;

        }
        else
        {
            winPercentage = 0f;
            totalMatchesWonLabel.text = "0";
            totalMatchesPlayedLabel.text = "0";
            winRateLabel.text = winPercentage + "%";
        }

    }

    // Update is called once per frame
    void Update()
    {
        // The slider runs from 0 to 1, so the percentage is scaled down. At 0.005 per frame, 35%
        // takes 70 frames to fill.
        if (progressSlider.value < winPercentage / 100)
        {
            if(isSoundEnabled)
                GetComponent<AudioSource>().PlayOneShot(progressIncreaseSound);

            progressSlider.value += 0.005f;
            percentageSliderLabel.text = "" + (int)(progressSlider.value * 100) + "%";
            winRateLabel.text = "" + (int)(progressSlider.value * 100) + "%";
        }
        else
        {
            // Removing the AudioSource after the fill stops further sounds; the null check lets
            // this branch run every frame after the removal.
            if (GetComponent<AudioSource>() != null)
            {
                Destroy(gameObject.GetComponent<AudioSource>());
            }
        }
    }
    public void backButtonClicked()
    {
        MenuManager.state = MenuManager.MenuState.MAIN_MENU;
        Instantiate(Resources.Load("Menus/MainMenu"));
        Destroy(transform.root.gameObject);
    }
    public void progressBarHelpButton()
    {
        AlertDialogManager.descriptionText = "Progress tracker lets you find out your over all progress. * 1 Star rewarded when your win percentage is 30%. ** 2 Stars are rewarded for 50%.  *** 3 Stars for 100%";
        AlertDialogManager.enableCloseButton = true;

        Instantiate(Resources.Load("SubMenus/AlertDialog"));
    }
}
