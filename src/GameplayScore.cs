/*
 * Fills the gold and high score labels from the user's data once at Start. Nothing here updates
 * them afterward.
 */
using UnityEngine.UI;
using UnityEngine;

public class GameplayScore : MonoBehaviour
{
    Text goldText, highScoreText;

	// Use this for initialization
	void Start ()
    {
		goldText = GameObject.Find("Gold Text").GetComponent<Text>();
        highScoreText = GameObject.Find("HighScore Text").GetComponent<Text>();


        goldText.text = UserDataManager.instance.Gold.ToString();
        highScoreText.text = UserDataManager.instance.HighScore.ToString();


    }
}
