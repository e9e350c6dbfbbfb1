/*
 * Shows a rewarded video ad and routes its result to the DeathPanel object: a finished view grants
 * a life and hides the panel, while any other outcome ends the game.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first AdsManager whose Start runs; later instances leave it unchanged.
    /// </summary>
    public static AdsManager Instance { get; set; }

    private const string googlePlayStoreId = "YOUR_UNITY_ADS_GAME_ID";
    public bool isSuccess { get; set; }

    private void Start()
    {
        if(Instance == null)
        {
            Instance = this;

        }

        DontDestroyOnLoad(gameObject);

        Advertisement.Initialize(googlePlayStoreId);


    }

    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        // The callback runs after the ad closes, and HandleShowResult finds DeathPanel by name, so
        // that object must exist then.
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult sr)
    {
        // Skipped and Failed results both fall to the else branch and end the game.
        if (sr == ShowResult.Finished)
        {
            isSuccess = true;
            UserDataManager.instance.AddLife();
            GameObject.Find("DeathPanel").GetComponent<DeathMenuScript>().HideDeathPanel();

        }
        else
        {
            isSuccess = false;
            GameObject.Find("DeathPanel").GetComponent<DeathMenuScript>().EndGame();


        }
    }
}
