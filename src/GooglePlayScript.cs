using GooglePlayGames;
using UnityEngine;

public class GooglePlayScript : MonoBehaviour
{
    public static GooglePlayScript Instance { get; set; }

    private void Start()
    {
        // Only the first instance becomes Instance.
        if (Instance == null)
        {
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);

        // Reports made later depend on this sign-in state.
        PlayGamesPlatform.Instance.localUser.Authenticate((bool success) =>
        {
            Debug.Log("Sign in success: " + success);
        });
    }

    public void SaveData()
    {
        PlayerPrefs.Save();
    }
}
