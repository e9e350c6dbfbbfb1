/*
 * Controls the death panel. It shows or hides the panel through its CanvasGroup and offers three
 * ways out: watching an ad, paying 100 gold for a life, or ending the game. Other scripts reach it
 * by finding the object named DeathPanel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DeathMenuScript : MonoBehaviour
{
    public GameObject myPanel;
    public Text scoreText;
    public Text retryText;

 


    void Awake()
    {
        
    }

    /// <summary>
    /// Alpha, interactable and blocksRaycasts are set together so the panel both appears and
    /// catches input. HideDeathPanel reverses all three.
    /// </summary>
    public void ShowDeathPanel()
    {
        myPanel.GetComponent<CanvasGroup>().alpha = 1;
        myPanel.GetComponent<CanvasGroup>().interactable = true;
        myPanel.GetComponent<CanvasGroup>().blocksRaycasts = true;
        scoreText.text = "SCORE: " + UserDataManager.instance.Score;

        // The retries shown are three minus the death count. For a count of 3 or more, the text
        // keeps its previous value.
        switch (UserDataManager.instance.DeathCount)
        {
            case 0:
                    retryText.text = "RETRIES LEFT: " + 3;
                break;
            case 1:
                retryText.text = "RETRIES LEFT: " + 2;
                break;
            case 2:
                retryText.text = "RETRIES LEFT: " + 1;
                break;
            default:
                break;
        }



        // The gold button is enabled only with at least 100 gold, the same cost that
        // SpendGoldToContinue checks.
        if(UserDataManager.instance.Gold < 100)
        {
            GameObject.Find("SpendGold Button").GetComponent<Button>().interactable = false;
        }
        else
        {
            GameObject.Find("SpendGold Button").GetComponent<Button>().interactable = true;
        }
        
        
       

     

    }

    public void HideDeathPanel()
    {
        myPanel.GetComponent<CanvasGroup>().alpha = 0;
        myPanel.GetComponent<CanvasGroup>().interactable = false;
        myPanel.GetComponent<CanvasGroup>().blocksRaycasts = false;
    }

    /// <summary>
    /// The ad's result callback, not this call, decides whether the panel hides or the game ends.
    /// </summary>
    public void WatchAd()
    {
        AdsManager.Instance.ShowAd();
        
    }

    public void SpendGoldToContinue()
    {
        // With less than 100 gold nothing happens and the panel stays open.
        if (UserDataManager.instance.Gold >= 100)
        {
            
            
            UserDataManager.instance.RemoveGold(100);
            UserDataManager.instance.AddLife();
            HideDeathPanel();
        }
        
    }

    public void EndGame()
    {
        gameObject.SetActive(false);

        HideDeathPanel();

      // Mode1 loads the scene two build indices ahead and Mode2 loads the one just ahead. For
      // example, Mode1 at index 1 loads index 3.
      if(SceneManager.GetActiveScene().name == "Gameplay Mode1")
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
        }

        if(SceneManager.GetActiveScene().name == "Gameplay Mode2")
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
        


    }

  


}
