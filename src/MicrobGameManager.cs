/*
 * Runs a germ-tapping round under a draggable lens. Each frame the lens follows the pointer while
 * dragged, and germs are spawned up to three at a time, 0.25 s apart, until MaxClick have
 * appeared. Each germ wanders around its spawn point and is clickable only while near the lens.
 * PushMicrob removes a tapped germ and keeps the parallel per-germ lists aligned by index. When
 * the last germ goes, it starts the level-complete coroutine on GameManager and adds a point to
 * MainManager.ScoreGame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MicrobGameManager : MonoBehaviour
{
    /// <summary>
    /// Limit on germs spawned per round; CountClick counts spawns, not taps.
    /// </summary>
    public int MaxClick;
    public GameObject MicrobPrefab;
    public Transform LinsTransform;
    public Admob_Runner Ads;
    [Header("Sprites")]
    public Sprite[] MicrobSprites;
    public Sprite[] GoodSprites;
    private Camera mCam;
    private bool isMoveLins;
    /// <summary>
    /// Offset from the pointer to the lens at drag start, so the lens keeps its relative position
    /// instead of jumping under the pointer.
    /// </summary>
    private float CorrectX, CorrectY;
    private int CountClick;
    private List<GameObject> AllMicrob = new List<GameObject>();
    /// <summary>
    /// These arrays have length 3 to match maxCountMicrob, and entries line up by index with
    /// AllMicrob and startPos.
    /// </summary>
    private Vector2[] newPos = new Vector2[3];
    private List<Vector2> startPos = new List<Vector2>();
    private bool[] createNewPos = new bool[3];
    private int maxCountMicrob = 3;
    private float timeDelay = 0.25f;
    void Start()
    {
        mCam = Camera.main;
    }
    void Update()
    {
        MoveLins();
        GenerateMicrob();
        ManageMicrob();

    }
    void MoveLins()
    {
        if (isMoveLins)
        {
            // Reads the pointer as DragLinsDown does: with a mouse, or between touches, there is no touch 0.
            Vector3 mousePoz = new Vector3(mCam.ScreenToWorldPoint(Input.mousePosition).x, mCam.ScreenToWorldPoint(Input.mousePosition).y, 0);
            LinsTransform.position = new Vector3(mousePoz.x + CorrectX, mousePoz.y + CorrectY, LinsTransform.position.z);
        }
    }
    void ManageMicrob()
    {
        for (int i = 0; i < AllMicrob.Count; i++)
        {
            if (!createNewPos[i])
            {
                // The wander target lies within 0.4 units of the spawn point, so germs drift
                // around their origin rather than across the screen.
                newPos[i] = startPos[i] + Random.insideUnitCircle * 0.4f;
                createNewPos[i] = true;
            }
            else
            {
                // MoveTowards moves at most deltaTime per frame, which is 1 world unit per second.
                AllMicrob[i].transform.position = Vector2.MoveTowards(AllMicrob[i].transform.position, newPos[i], Time.deltaTime);
                AllMicrob[i].transform.localPosition = new Vector3(AllMicrob[i].transform.localPosition.x, AllMicrob[i].transform.localPosition.y, -9);
                // Within 0.1 of the target, the flag clears and the next frame picks a new target.
                if (Vector2.Distance(AllMicrob[i].transform.position, newPos[i]) < 0.1f)
                {
                    createNewPos[i] = false;
                }
            }
            // Only germs within 1.5 units of the lens receive clicks; for example, one at 1.2 is
            // tappable and one at 2 is not.
            AllMicrob[i].GetComponent<Image>().raycastTarget = Vector2.Distance(AllMicrob[i].transform.position, LinsTransform.position) < 1.5f;
        }
    }
    public void DragLinsDown()
    {
        if (!isMoveLins)
        {
            isMoveLins = true;
            // Example: with the lens at (1,2) and the pointer at (0.5,1), the offset is (0.5,1),
            // so the lens stays put when the drag begins.
            CorrectX = LinsTransform.position.x - GameManager.MousePos().x;
            CorrectY = LinsTransform.position.y - GameManager.MousePos().y;
        }
    }
    public void DragLinsUp()
    {
        isMoveLins = false;
    }
    void GenerateMicrob()
    {
        if (CountClick >= MaxClick)
            return;
        if (AllMicrob.Count < maxCountMicrob)
        {
            if (timeDelay > 0)
                timeDelay -= Time.deltaTime;
            else
            {
                GameObject obj = Instantiate(MicrobPrefab, transform);
                obj.SetActive(true);
                // The integer overload of Random.Range excludes the max, so x is -2..1 and y is
                // -4..3.
                Vector3 posMicrob = new Vector3(Random.Range(-2, 2), Random.Range(-4, 4), -5);
                obj.transform.position = posMicrob;
                int numberOfSprite = Random.Range(0, MicrobSprites.Length);
                // The name stores the sprite index so that PushMicrob can pick the GoodSprites
                // entry at the same index.
                obj.name = numberOfSprite.ToString();
                obj.GetComponent<Image>().sprite = MicrobSprites[numberOfSprite];
                startPos.Add(posMicrob);
                AllMicrob.Add(obj);
                timeDelay = 0.25f;
                CountClick++;
            }
        }
    }
    /// <summary>
    /// obj must be a germ still held in AllMicrob, because its index drives the removals below.
    /// </summary>
    public void PushMicrob(GameObject obj)
    {
        obj.GetComponent<Animator>().Play("Destroy");
        obj.GetComponent<Image>().sprite = GoodSprites[int.Parse(obj.name)];
        obj.GetComponent<Image>().raycastTarget = false;
        startPos.Remove(startPos[AllMicrob.IndexOf(obj)]);
        // The germs after it move down one index, and their wander targets and flags with them.
        for (int i = AllMicrob.IndexOf(obj); i < AllMicrob.Count - 1; i++)
        {
            newPos[i] = newPos[i + 1];
            createNewPos[i] = createNewPos[i + 1];
        }
        // The freed last slot is cleared so a germ spawned into it picks a fresh target.
        createNewPos[AllMicrob.Count - 1] = false;
        AllMicrob.Remove(obj);
        // Destruction waits 0.75 s so the Destroy animation can show; the germ is already out of
        // the list and no longer moved.
        Destroy(obj, 0.75f);
        if (AllMicrob.Count == 0)
        {
            GameManager.gManager.StartCoroutine(GameManager.gManager.LevelCompliteMicrobCorountine());
            // Resetting the count lets GenerateMicrob spawn a new round on the next Update.
            CountClick = 0;
            MainManager.ScoreGame += 1;
            print(MainManager.ScoreGame);
        }
    }
}
