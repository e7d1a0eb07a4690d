/*
 * Runs a sealing game in which stars must be touched in child order while the pointer is held.
 * Each accepted star advances numberTargetStar, and the seal image's fill eases toward the
 * matching _points value. Taking the star at index 5 starts CloseGame, which plays the finishing
 * animations and resets the state through RefreshGame. CloseGame then adds a point, may show an
 * interstitial, and deactivates the object.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ToothGameManager : MonoBehaviour
{
    public Image SealImage;
    public Transform ParentStars;
    public ParticleSystem GoldStarParticle;
    public ParticleSystem PerfectParticle;
    public Animator DirtAnim;
    public Animator CreateAnim;
    public Admob_Runner Ads;
    private Transform[] _stars;
    private Transform targetStar;
    /// <summary>
    /// Target fill for each number of stars reached: after three stars, numberTargetStar is 3 and
    /// the fill heads to 0.4.
    /// </summary>
    private float[] _points = new float[] { 0, 0.13f, 0.25f, 0.4f, 0.51f, 0.65f, 1 };
    private Animator anim;
    public int numberTargetStar;
    void Start()
    {
        anim = GetComponent<Animator>();
        _stars = new Transform[ParentStars.childCount];
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i] = ParentStars.GetChild(i);
        }
    }

    void Update()
    {
        SealManager();
    }
    void SealManager()
    {
        SealImage.fillAmount = Mathf.Lerp(SealImage.fillAmount, _points[numberTargetStar], Time.deltaTime * 5);
        if (Input.GetMouseButton(0))
        {
            for (int i = 0; i < _stars.Length; i++)
            {
                // The subtraction equals -1 only when i equals numberTargetStar, so only the next
                // star in order is accepted; for example, when numberTargetStar is 2, only
                // _stars[2] responds.
                if (Vector2.Distance(_stars[i].position, GameManager.MousePos()) < 0.2f && numberTargetStar - (i + 1) == -1)
                {
                    _stars[i].GetComponent<Animator>().Play("Destroy");
                    GoldStarParticle.transform.position = _stars[i].position;
                    GoldStarParticle.Play();
                    _stars[i].GetComponent<AudioSource>().Play();
                    DirtAnim.Play("Fright");
                    numberTargetStar = i + 1;
                    if (i == 5)
                        StartCoroutine(CloseGame());
                }
            }
        }
    }
    IEnumerator CloseGame()
    {
        DirtAnim.Play("Destroy");
        yield return new WaitForSeconds(1f);
        CreateAnim.Play("Spawn");
        PerfectParticle.Play();
        yield return new WaitForSeconds(1.5f);
        anim.Play("Close");
        yield return new WaitForSeconds(0.8f);
        // The reset happens before deactivation, so the next activation starts with zero fill and
        // restored stars.
        RefreshGame();
        yield return new WaitForSeconds(0.1f);
        MainManager.ScoreGame += 1;
        if (GlobalData.isAds == 1)
        {
            Ads.ShowInterstitial();
        }
        print(MainManager.ScoreGame);
        gameObject.SetActive(false);
    }
    void RefreshGame()
    {
        numberTargetStar = 0;
        SealImage.fillAmount = 0;
        for (int i = 0; i < _stars.Length; i++)
        {
            _stars[i].GetComponent<Animator>().Play("New State");
        }
        DirtAnim.Play("restart");
        CreateAnim.Play("restart");
        PerfectParticle.Stop();
    }
}
