/*
 * Runs when its object wakes to settle a finished game. It shows the final score, turns the score
 * into gold, records a new high score and saves. For a signed-in Google Play Games user, it also
 * unlocks score achievements and posts the high score to a leaderboard.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameOverScore : MonoBehaviour
{
  
    Text scoreText, highScoreText;

    

    void Awake()
    {
        scoreText = GameObject.Find("Score Text").GetComponent<Text>();
        highScoreText = GameObject.Find("HighScore Text").GetComponent<Text>();

        // Called on the class before the instance check, so it runs even when no UserDataManager
        // exists.
        UserDataManager.ClearLog();

        if (UserDataManager.instance != null)
        {
            scoreText.text = UserDataManager.instance.Score.ToString();

            // Each point becomes one gold, so a score of 25 adds 25 gold. The new total is then
            // passed to SetGold.
            UserDataManager.instance.AddGold(UserDataManager.instance.Score);
            UserDataManager.instance.SetGold(UserDataManager.instance.Gold);

            // The high score text is set only on a new record. Otherwise it is left as it is.
            if (UserDataManager.instance.Score > UserDataManager.instance.HighScore)
            {
                UserDataManager.instance.SetHighScore(UserDataManager.instance.Score);
                highScoreText.text = UserDataManager.instance.HighScore.ToString();

            }


            // Saving happens whether or not the player is signed in.
            GooglePlayScript.Instance.SaveData();

            if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated)
            {
                // Each threshold is checked on its own, so a score of 45 reports all three
                // achievements, each at full progress of 100.
                if (UserDataManager.instance.Score >= 10)
                {
                    //Unlock achievement Nice and Round
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(GPGSIds.achievement_nice__round, 100, (bool success) =>
                    {
                        Debug.Log("Nice & Round: " + success);
                    });
                }

                if (UserDataManager.instance.Score >= 20)
                {
                    //Unlock achievement A Welcome unlock
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(GPGSIds.achievement_a_welcomed_unlock, 100, (bool success) =>
                    {
                        Debug.Log("Welcome Unlock: " + success);
                    });
                }

                if (UserDataManager.instance.Score >= 40)
                {
                    //Unlock achievement Looks Like Your Arm Still Works
                    GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress(GPGSIds.achievement_looks_like_your_arm_still_works, 100, (bool success) =>
                    {
                        Debug.Log("Welcome Unlock: " + success);
                    });
                }

                // Posts the stored high score, not this run's score.
                GooglePlayGames.PlayGamesPlatform.Instance.ReportScore(UserDataManager.instance.HighScore, GPGSIds.leaderboard_one_sec2048, (bool success) =>
                {
                    Debug.Log("Leaderboard update success: " + success);
                });

                
            }

        }
        else
        {
            Debug.Log("cant find UserDataManager instance");
        }
    }
}
