/*
 * Runs the pin-shooting loop. Each shot fires the next pin in a list. A pin that hits the target
 * is frozen and scored, and a new pin is spawned. OnPinHeadHit disables shooting, flashes a red
 * panel and takes a life. It then either drops the pin and respawns one after a second, or, on the
 * last life, opens the death panel or ends the game. Pins are kept in spawn order, and pinIndex
 * points at the next one to fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameManager : MonoBehaviour
{

    public static GameManager instance;

    /// <summary>
    /// ShootPin advances this once per shot, and PinsList gains one pin per spawn.
    /// </summary>
    public int pinIndex { get; set; }

    public List<PinModel> PinsList { get; set; }

    [SerializeField]
    private GameObject pinPrefab;

    [SerializeField]
    private GameObject redHitPanel;

    [SerializeField]
    private CircleCollider2D pinHeadCollider;

    private Button shootBtn;

    /// <summary>
    /// Holds the most recently spawned pin. Awake first fills it from the prefab, and then
    /// InstantiatePin replaces it.
    /// </summary>
    private PinModel PinModel;

    void Awake()
    {



        if (instance == null)
        {
            instance = this;
        }

        // Must run before InstantiatePin, which enables shootBtn.
        GetButton();

        if(UserDataManager.instance != null)
        {
            UserDataManager.ResetData();
        }

        PinsList = new List<PinModel>();

        PinModel = new PinModel()
        {
            Pin_go = pinPrefab,
            Pin_rb = pinPrefab.GetComponent<Rigidbody2D>(),
            PinHead_col = pinHeadCollider


        };

       

        InstantiatePin();
    }

    /// <summary>
    /// Spawns a pin at this object's position and turns shooting back on after OnPinHeadHit
    /// disabled it.
    /// </summary>
    public void InstantiatePin()
    {
        GameObject newPin = Instantiate(pinPrefab, transform.position, Quaternion.identity);

        PinModel = new PinModel()
        {
            Pin_go = newPin,
            Pin_rb = newPin.GetComponent<Rigidbody2D>(),
            PinHead_col = newPin.GetComponent<CircleCollider2D>()
            

        };

       
        PinsList.Add(PinModel);

        shootBtn.interactable = true;

    }

    public void ShootPin()
    {
        // For example, after three shots pinIndex is 3, so this fires the fourth pin spawned.
        PinsList[pinIndex].Pin_go.GetComponent<PinMovmentScript>().FirePin();
        pinIndex++;
    }

    private void GetButton()
    {
        shootBtn = GameObject.Find("Shoot Button").GetComponent<Button>();
        // The listener is added in code, so the button calls ShootPin without any inspector
        // wiring.
        shootBtn.onClick.AddListener(() => ShootPin());
    }



    public void EndGame()
    {

        if (SceneManager.GetActiveScene().name == "Gameplay Mode1")
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 2);
        }

        if (SceneManager.GetActiveScene().name == "Gameplay Mode2")
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }

    }

    /// <summary>
    /// Fades the panel in at ten alpha units per second (about 0.1 s to full), holds for 0.3 s,
    /// then hides it at once.
    /// </summary>
    private IEnumerator FlushRedPanel()
    {
        var cg = redHitPanel.GetComponent<CanvasGroup>();

        while (cg.alpha < 1)
        {
            cg.alpha += Time.deltaTime * 10;

            yield return null;
        }

        yield return new WaitForSeconds(.3f);

        cg.alpha = 0;
    }

    public void OnPinHeadHit(PinModel pinModel)
    {
        // Shooting stays off until InstantiatePin runs again.
        shootBtn.interactable = false;

        StartCoroutine(FlushRedPanel());
        
        if (UserDataManager.instance.GameOptions.isVibrateEnabled) // this checks to see if vibrate is on
        {
            Handheld.Vibrate();
        }
       
      

        // With 2 or more lives, a life is taken and play goes on. With 1 or fewer, the life is
        // still taken and the death count rises.
        if (UserDataManager.instance.Lives > 1)
        {
            UserDataManager.instance.TakeLife();

            KeepPlaying(pinModel);



        }
        else
        {
            UserDataManager.instance.TakeLife();

            UserDataManager.instance.DeathCount++;

            // The death panel opens for the first three deaths, and the fourth death ends the
            // game.
            if (UserDataManager.instance.DeathCount <= 3)
            {
               
                GameObject.Find("DeathPanel").GetComponent<DeathMenuScript>().ShowDeathPanel();
            }
            

            else
            {
                instance.EndGame();
            }

        }
       
    }

    public void KeepPlaying(PinModel pinModel)
    {
        // Drops the hit pin, then spawns a replacement after one second.
        pinModel.Pin_go.GetComponent<PinMovmentScript>().DropPin();

        if(instance != null)
        
        StartCoroutine(KeepPlayingDelay());
    }

    private IEnumerator KeepPlayingDelay()
    {
        yield return new WaitForSeconds(1);
        instance.InstantiatePin();
    }

    /// <summary>
    /// Making the body kinematic, zeroing its velocity and disabling the collider stop physics from
    /// moving the pin and stop it colliding again.
    /// </summary>
    internal void OnTargetHit(PinModel pinModel)
    {
        pinModel.IsMovingForward = false;
        pinModel.IsTouched = true;
        pinModel.Pin_rb.isKinematic = true;
        pinModel.Pin_rb.velocity = Vector2.zero;

        pinModel.Pin_go.GetComponent<Collider2D>().enabled = false;

        
       
        if (UserDataManager.instance != null)
        {
            // Each target hit adds one point.
            UserDataManager.instance.SetScore(UserDataManager.instance.Score + 1);
        }

        if(instance != null)
        { 
           

            instance.InstantiatePin();
        }

    }



}
