using UnityEngine;

public class UserDataManager : MonoBehaviour
{
    public static UserDataManager instance;

    public int Score { get; set; }
    public int HighScore { get; set; }
    public int Gold { get; set; }
    public int Lives { get; set; }
    public int DeathCount { get; set; }
    public OptionsModel GameOptions { get; set; }

    void Awake()
    {
        // Only the first instance is kept across scene loads, as in AudioManager.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);

        GameOptions = new OptionsModel();
        Gold = PlayerPrefs.GetInt("Gold");
        HighScore = PlayerPrefs.GetInt("HighScore");
    }

    // A new run: no score, 2 lives and no deaths.
    public static void ResetData()
    {
        instance.Score = 0;
        instance.Lives = 2;
        instance.DeathCount = 0;
    }

    public static void ClearLog()
    {
        Debug.ClearDeveloperConsole();
    }

    public void SetScore(int score)
    {
        Score = score;
    }

    public void TakeLife()
    {
        Lives--;
    }

    // A life given after a death also lets play go on with the pin that struck, the last one fired.
    public void AddLife()
    {
        Lives++;
        GameManager.instance.KeepPlaying(GameManager.instance.PinsList[GameManager.instance.pinIndex - 1]);
    }

    public void AddGold(int gold)
    {
        Gold += gold;
    }

    public void RemoveGold(int gold)
    {
        Gold -= gold;
    }

    public void SetGold(int gold)
    {
        Gold = gold;
        PlayerPrefs.SetInt("Gold", gold);
    }

    public void SetHighScore(int highScore)
    {
        HighScore = highScore;
        PlayerPrefs.SetInt("HighScore", highScore);
    }
}
