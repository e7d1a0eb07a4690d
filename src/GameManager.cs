/*
 * Holds app-wide flags and a scene-level manager. GlobalData's static fields outlive scene
 * reloads. The GameManager instance stores itself in a static field in Start, so MousePos and the
 * coroutines can reach its camera and panels. Restarting and finishing the microbe game both fade
 * the black panel first, and show an interstitial only while GlobalData.isAds is 1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;


public static class GlobalData
{
    public static int isAds = 1;
    public static bool isFirstGame = true;
}


public class GameManager : MonoBehaviour
{
    public static GameManager gManager;
    public Animator BlackPanel;
    public GameObject MicrobGame;
    public Admob_Runner Ads;

    Camera mainCam;

    private void Awake()
    {
        // A stored isAds key of any value turns ads off for this run.
        if (PlayerPrefs.HasKey("isAds"))
        {      
            GlobalData.isAds = 0;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        mainCam = Camera.main;


        gManager = this;
    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.D))
        {
            // Wipes every stored preference, including the isAds key, so ads return on the next
            // run.
            PlayerPrefs.DeleteAll();
            print("Delete all data");
        }
       

    }

    public static Vector2 MousePos()
    {
        // Needs a GameManager's Start to have run; the z of 0 is dropped when the Vector3 is
        // returned as a Vector2.
        return new Vector3(gManager.mainCam.ScreenToWorldPoint(Input.mousePosition).x, gManager.mainCam.ScreenToWorldPoint(Input.mousePosition).y, 0);
    }

    public  void RestartLevel()
    {
        StartCoroutine(RestartLevelCorountine());
    }

    IEnumerator RestartLevelCorountine()
    {
        gManager.BlackPanel.Play("Close");
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        if (GlobalData.isAds == 1)
        {
            Ads.ShowInterstitial();
        }
       
       
    }
    public IEnumerator LevelCompliteMicrobCorountine()
    {
        yield return new WaitForSeconds(1f);
        gManager.BlackPanel.Play("Close");
        yield return new WaitForSeconds(0.5f);
        if (GlobalData.isAds == 1)
        {
            Ads.ShowInterstitial();
        }
        gManager.BlackPanel.Play("Open");
        gManager.MicrobGame.SetActive(false);
        
    }


}
