/*
 * Declares the ad enums and the ad client interfaces, which have no implementations here, along
 * with a tooth-assembly minigame. In the minigame, ClickTooth swaps in the tooth panels behind a
 * black-panel fade, and SelectPart picks the part that Update then drags with the pointer. A drop
 * within 1 unit of the slot with the same index locks that part in. On the fifth correct drop,
 * LevelCompliteCorountine hides the panels and makes the CreateTooth image transparent. LateUpdate
 * then fades that image in and plays the particle, and once emission ends CloseGameCorountine adds
 * a point to MainManager.ScoreGame and deactivates the object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        /// <summary>
        /// Only Top is numbered explicitly, so the rest count on from it: Bottom is 1 and Center is
        /// 6.
        /// </summary>
        Top = 0, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center
    }
    public enum Gender { Unknown, Male, Female }
    public enum NativeAdType { CustomTemplate }
}
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Exposes a load-failure event and a custom-native-loaded event next to LoadAd; callers
    /// subscribe before loading to receive either outcome.
    /// </summary>
    public interface IAdLoaderClient
    {
        event System.EventHandler<GoogleMobileAds.Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event System.EventHandler<GoogleMobileAds.Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
public class XRayGame : MonoBehaviour
{
    public Transform XRay;
    public Animator BlackPanel;
    public GameObject ToothGameObj;
    public GameObject ToothPanelObj;
    public GameObject CreateTooth;
    public ParticleSystem Particle;
    public Admob_Runner Ads;
    [Header("Tooth part")]
    public Animator[] ToothParts;
    public GameObject[] Parts;
    /// <summary>
    /// Where the selected part sat when it was picked; a missed drop sends the part back here.
    /// </summary>
    Vector2 startPosPart;
    /// <summary>
    /// Captured in Awake and written back every LateUpdate, so XRay stays pinned to its starting
    /// spot.
    /// </summary>
    Vector2 startPos;

    GameObject target;
    /// <summary>
    /// Index shared by Parts and ToothParts: a part only counts when dropped on the slot at its own
    /// index.
    /// </summary>
    int numberSelected;
    /// <summary>
    /// Counts correct drops and is never reset here, so the completion check at 5 fires once.
    /// </summary>
    int score;
    bool isCreateTooth;
    void Awake()
    {
        startPos = XRay.position;
        GetComponent<Animator>().Play("Spawn");
    }

    void Update()
    {
        ToothGameManager();
    }
    void LateUpdate()
    {
        // Runs after every Update of the frame, so any movement of XRay made during the frame is
        // undone before rendering.
        XRay.position = startPos;
        if (isCreateTooth)
        {
            // Moves a fraction 2·deltaTime of the remaining distance each frame; at 60 fps that is
            // about 3.3%, so alpha goes from 0 past 0.95 in roughly 90 frames, about 1.5 s.
            CreateTooth.GetComponent<Image>().color = Color.Lerp(CreateTooth.GetComponent<Image>().color, new Color(1, 1, 1, 1), Time.deltaTime * 2);
            if (CreateTooth.GetComponent<Image>().color.a >= 0.95f)
            {
                // The first frame past the threshold starts the particle and its sound; later
                // frames only wait for emission to finish.
                if (!Particle.isPlaying)
                {
                    Particle.Play();
                    Particle.GetComponent<AudioSource>().Play();
                }
                else if (Particle.isPlaying)
                {
                    // isEmitting turns false when emission ends, while isPlaying can stay true as
                    // live particles fade; clearing isCreateTooth first keeps the close coroutine
                    // from starting twice.
                    if (!Particle.isEmitting)
                    {
                        isCreateTooth = false;
                        StartCoroutine(CloseGameCorountine());
                    }
                }
                
            }
        }
    }
    public void ClickTooth()
    {
        StartCoroutine(ClickToothCorountine());
    }
    IEnumerator CloseGameCorountine()
    {
        // The 0.5 s wait lets the Close animation play before the score is credited and the object
        // is hidden.
        GetComponent<Animator>().Play("Close");
        yield return new WaitForSeconds(0.5f);
        MainManager.ScoreGame += 1;
        print(MainManager.ScoreGame);
        gameObject.SetActive(false);
    }
    IEnumerator ClickToothCorountine()
    {
        // The panels are swapped during the 0.5 s wait, while the black panel covers the screen,
        // and only then does it open.
        BlackPanel.Play("Close");
        yield return new WaitForSeconds(0.5f);
        ToothGameObj.SetActive(true);
        ToothPanelObj.SetActive(true);
        BlackPanel.Play("Open");
    }
    void ToothGameManager()
    {
        if (target != null)
        {
            // GetMouseButton is false on the release frame, so the GetMouseButtonUp branch runs
            // exactly once when the pointer is let go.
            if (Input.GetMouseButton(0))
            {
                target.transform.position = GameManager.MousePos();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // Distance is in world units; for example, a part released 0.8 from its slot
                // counts, while one released 1.2 away returns to startPosPart.
                if (Vector2.Distance(target.transform.position, ToothParts[numberSelected].transform.position) < 1f)
                {
                    ToothParts[numberSelected].Play("Close");
                    target.SetActive(false);
                    score++;
                    if (score == 5)
                    {
                        if (GlobalData.isAds == 1)
                        {
                            Ads.ShowInterstitial();
                        }
                        StartCoroutine(LevelCompliteCorountine());
                    }
                    // Clearing target ends the drag, so the next press does nothing until
                    // SelectPart is called again.
                    target = null;
                }
                else
                {
                    target.transform.position = startPosPart;
                    target = null;
                }

            }
        }

    }

    IEnumerator LevelCompliteCorountine()
    {

        yield return new WaitForSeconds(0.25f);
        BlackPanel.Play("Close");
        ToothPanelObj.GetComponent<Animator>().Play("Close");
        yield return new WaitForSeconds(0.5f);
        ToothGameObj.SetActive(false);
        ToothPanelObj.SetActive(false);
        // CreateTooth's Animator and Button are disabled and its image is set fully transparent,
        // which gives the LateUpdate fade its starting alpha.
        CreateTooth.GetComponent<Animator>().enabled = false;
        CreateTooth.GetComponent<Button>().enabled = false;
        CreateTooth.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        BlackPanel.Play("Open");
        yield return new WaitForSeconds(0.5f);
        // Set last, after the black panel has reopened, so the fade-in starts on a visible screen.
        isCreateTooth = true;

    }

    public void SelectPart(int number)
    {
        // The part's position is stored before the drag begins, so a failed drop can restore it.
        startPosPart = Parts[number].transform.position;
        target = Parts[number];
        numberSelected = number;
    }
}
