/*
 * Shows the truncated lifetime win percentage and picks a star sprite by band: under 30 gives
 * none, under 50 one, under 90 two, and up to 100 three. For example, 7 wins in 10 matches is 70%
 * and gives 2_star. With no matches played it shows 0% and 0_star.
 */
using UnityEngine;

public class PlayerProgressSubmenuManager : MonoBehaviour
{
    public UILabel winPercentageLabel;
    public UISprite starsSprite;

    void Awake()
    {
        float matchesWon = ControllerScript.totalNumberOfMatchesWon();
        float matchesPlayed = ControllerScript.totalNumberOfMatchesPlayed();
        float matchesWonPercentage = 0f;
        if(matchesPlayed > 0f)
        {
            matchesWonPercentage = (matchesWon / matchesPlayed) * 100;
            // The int cast truncates, so 2 wins out of 3 shows as 66%.
            winPercentageLabel.text=""+((int)(matchesWonPercentage))+"%";
            if(matchesWonPercentage < 30)
            {
                starsSprite.spriteName="0_star";
            }
            else if(matchesWonPercentage < 50)
            {
                starsSprite.spriteName="1_star";
            }
            else if(matchesWonPercentage < 90)
            {
                starsSprite.spriteName="2_star";
            }
            else if(matchesWonPercentage <= 100)
            {
                starsSprite.spriteName="3_star";
            }
            
        }
        else
        {
            winPercentageLabel.text="0%";
            starsSprite.spriteName="0_star";
        }
        
    }
    
    public void PlayerchievementsButtonClicked()
    {

    }
}
