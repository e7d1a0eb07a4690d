/*
 * Runs the loading screen. A bar fills over two seconds, and then, if the device has a network,
 * the screen fades to Stage1; without a network, a no-network panel appears after one second. The
 * static isFirstGame flag makes only the first scene load show the loading window, and later loads
 * start on Stage1.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingManager : MonoBehaviour
{
    public GameObject LoadingWindow;
    public GameObject Stage1;
    [Space(10)]
    public GameObject NoNetwork;
    public Image LoadBarImage;

    public Animator BlackPanel;

    float progressLoad;

    // Start is called before the first frame update
    void Start()
    {
        if (!GlobalData.isFirstGame)
        {
            LoadingWindow.SetActive(false);
            Stage1.SetActive(true);
        }
        else
        {
            GlobalData.isFirstGame = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // At 0.5 per second the bar reaches 0.5 after one second and 1 after two.
        progressLoad += Time.deltaTime * 0.5f;
        LoadBarImage.fillAmount = progressLoad;



        InitializeNetwork();
    }



    void InitializeNetwork()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                // Update keeps calling this every frame, so if the network comes back the matching
                // case below continues the load.
                if (progressLoad >= 0.5f)
                {
                    NoNetwork.SetActive(true);
                }
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                if (progressLoad >= 1f)
                {
                     StartCoroutine(ContinueGameCorountine());
                     // Disabling stops Update, so the coroutine starts once; it runs on while disabled.
                     enabled = false;
                }
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                if (progressLoad >= 1f)
                {
                    StartCoroutine(ContinueGameCorountine());
                    enabled = false;
                }
                break;
            default:
                break;
        }
       
    }

    IEnumerator ContinueGameCorountine()
    {
        BlackPanel.Play("Close");
        yield return new WaitForSeconds(0.5f);
        BlackPanel.Play("Open");
        LoadingWindow.SetActive(false);
        Stage1.SetActive(true);
    }

    public void RestartButton()
    {
        StartCoroutine(RestartLoad());
    }

    IEnumerator RestartLoad()
    {
        BlackPanel.Play("Close");
        yield return new WaitForSeconds(0.4f);
        // isFirstGame is already false, so the reloaded scene's Start skips the loading window.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
