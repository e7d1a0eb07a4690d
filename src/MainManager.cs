/*
 * Drives a tooth-care game on a UI canvas. DragInventory picks up a tool by index and highlights
 * its targets. Each frame, TargetManager makes the held tool follow the pointer and, on release,
 * puts it back and clears the highlights, while ToolManager tests the tool's tip against the
 * targets for that index and starts scrubbing, trash removal, drilling, pulling or spraying.
 * Finished jobs add to the static ScoreGame, and reaching 20 plays the completion sequence. The
 * held object, its start position and the tool index are shared by all these methods.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainManager : MonoBehaviour
{
    public GameObject[] InventoryObj;
    public GameObject[] ToolsAnimators;
    public GameObject[] Arrows;
    [Header("Other")]
    public GameObject[] Chares;
    public GameObject Toolbar;
    public GameObject PlayButton;
    public GameObject HoleGame;
    public GameObject NewToothManagerObj;
    public ParticleSystem Particle;
    public ParticleSystem ParticleComplite;
    public GameObject CloseButton;
    public GameObject SprayObj;
    public Transform StenchObj;
    public GameObject MicrobGame;
    public GameObject XRayGame;
    public Animator BlackPanel;
    public GameObject LevelCompliteObj;
    public Transform SunLight;
    public Transform musicParent;
    public Admob_Runner Ads;
    [Header("Dirty")]
    public GameObject[] ToothHole;
    public GameObject[] ToothDirty;
    public GameObject[] ToothTrash;
    public GameObject[] DirtyTooth;
    public GameObject[] RottenTooth;

    [Header("Tooth sprite")]
    public Sprite[] Tooth1;
    public Sprite[] Tooth2;
    public Sprite[] Tooth3;

    [Header("Brackets")]
    public Sprite[] BracketsSpriteUp;
    public Sprite[] BracketsSpriteDown;
    public Image BracketImageUp;
    public Image BracketImageDown;
    public GameObject WaitObj;

    [Header("Tooths")]
    public Transform[] AllTooths;

    [Header("Sound")]
    public AudioSource Sound1;
    public AudioSource Sound2;

    /// <summary>
    /// Tool held by the pointer, or null. DragInventory sets it; a release in TargetManager,
    /// ReturnSpray or the end of a pull clears it.
    /// </summary>
    GameObject target;
    /// <summary>
    /// Where the held tool sat before the drag; each path that lets go of a tool moves it back
    /// here.
    /// </summary>
    Vector2 startPos;

    /// <summary>
    /// Locks Arrow while a toolbar slide runs; ArrowCorountine clears it about 1.435 s later (0.625
    /// + 0.81).
    /// </summary>
    bool inNotMoveArrow;

    /// <summary>
    /// Index of the held tool, which picks the branch in TargetManager and ToolManager: 0 holes, 1
    /// stains, 2 trash, 3 dirty teeth, 4 rotten teeth, 5 stench.
    /// </summary>
    int numberInventory;
    int numberToolbar;
    /// <summary>
    /// Last rotten tooth pulled, or -1 before the first pull; CreateNewTooth needs a pull to have
    /// set it first.
    /// </summary>
    int numberRotten = -1;
    /// <summary>
    /// Static, so it keeps its value across scene reloads; Update sets it to -1 once it reaches 20.
    /// </summary>
    public static int ScoreGame = 0;

    /// <summary>
    /// True during a drilling, so a release then leaves the hole animators to
    /// StartHoleGameCorountine.
    /// </summary>
    bool isHoleGame;
    /// <summary>
    /// True while braces straighten the teeth; DragInventory refuses new drags meanwhile.
    /// </summary>
    bool isBracketsWork;
    /// <summary>
    /// Lets the X-ray game open only once for this component.
    /// </summary>
    bool isXRayGameReady = true;

    // Update is called once per frame
    void Update()
    {
        TargetManager();
        ToolManager();
        // Lowers Sound1 to 0.3 while Sound2 plays and restores it to 1 otherwise.
        if (Sound2.isPlaying)
        {
            Sound1.volume = 0.3f;
        }
        else
        {
            Sound1.volume = 1f;
        }
        if (SunLight.gameObject.activeInHierarchy)
        {
            // One degree per frame, so the turning speed follows the frame rate.
            SunLight.Rotate(0, 0, 1);
        }

       

        // Braces job: each frame every tooth turns a deltaTime fraction of the way back to
        // upright. Unity's Quaternion equality has a small tolerance, so the slowing lerp does
        // reach it. numberTooth starts at zero each frame, so the job ends only in a frame where
        // all teeth test upright.
        if (isBracketsWork)
        {
            if (!WaitObj.activeSelf)
            {
                WaitObj.SetActive(true);
            }
            WaitObj.transform.Rotate(0f, 0f, 2f);
            int numberTooth = 0;
            for (int i = 0; i < AllTooths.Length; i++)
            {
                AllTooths[i].rotation = Quaternion.Lerp(AllTooths[i].rotation, Quaternion.identity, Time.deltaTime);
                if(AllTooths[i].rotation == Quaternion.identity)
                {
                    numberTooth++;
                    if(numberTooth == AllTooths.Length)
                    {
                        print("well done");
                        ScoreGame++;
                        print(ScoreGame);
                        if (GlobalData.isAds == 1)
                        {
                            Ads.ShowInterstitial();
                        }
                        BracketImageUp.GetComponent<Animator>().Play("Open");
                        BracketImageDown.GetComponent<Animator>().Play("Open");
                        WaitObj.SetActive(false);
                        isBracketsWork = false;
                        // Leaves Update for this frame, so the score check below waits one frame.
                        return;
                    }
                }
            }
        }

        // The score rises for each dirt patch, stain, piece of trash, new tooth and braces job. It
        // may pass 20 when two jobs score in one frame.
        if(ScoreGame >= 20)
        {
            // A score of -1 stops the check from firing again next frame; further jobs would need
            // 21 points to reach 20 again.
            StartCoroutine(CompliteGameCorountine());
            ScoreGame = -1;
        }
    }



    public void PressPlayButton()
    {
        StartCoroutine(PlayButtonCorountine());
    }
    /// <summary>
    /// The play panel closes for 0.5 s. Then the first character closes for 0.25 s and is swapped
    /// for the second, and the toolbar shows 0.25 s later, one second after the press.
    /// </summary>
    IEnumerator PlayButtonCorountine()
    {
        PlayButton.transform.parent.GetComponent<Animator>().Play("Close");
        yield return new WaitForSeconds(0.5f);
        PlayButton.SetActive(false);
        Chares[0].GetComponent<Animator>().Play("Close");
        yield return new WaitForSeconds(0.25f);
        Chares[0].SetActive(false);
        Chares[1].SetActive(true);
        yield return new WaitForSeconds(0.25f);
        Toolbar.SetActive(true);
    }

    /// <summary>
    /// Plays one particle burst and one note per tooth, 0.25 s apart, using the musicParent child
    /// with the same index, so musicParent needs at least as many children as AllTooths. With eight
    /// teeth, LevelCompliteObj appears after 9 × 0.25 = 2.25 s.
    /// </summary>
    IEnumerator CompliteGameCorountine()
    {
        for (int i = 0; i < AllTooths.Length; i++)
        {
            yield return new WaitForSeconds(0.25f);
            ParticleComplite.transform.position = AllTooths[i].position;
            musicParent.GetChild(i).GetComponent<AudioSource>().Play();
            ParticleComplite.Play();
        }
        yield return new WaitForSeconds(0.25f);
        LevelCompliteObj.SetActive(true);
    }


    /// <summary>
    /// Keeps the held tool under the pointer while the button is down. GetMouseButton is false in
    /// the frame the button goes up, so the else branch sees the release.
    /// </summary>
    void TargetManager()
    {
        if (target != null)
        {
            if (Input.GetMouseButton(0))
            {
                target.transform.position = GameManager.MousePos();
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // While the spray runs, the release is ignored and the tool stays held until
                // ReturnSpray.
                if (SprayObj.activeSelf)
                    return;
                // Some tools hide themselves while working, so they are shown again before going
                // back.
                target.SetActive(true);
                target.transform.position = startPos;
                target = null;
                //return inventory
                switch (numberInventory)
                {
                    case 0:
                        // While drilling, StartHoleGameCorountine resets these animators itself
                        // when it ends.
                        if (!isHoleGame)
                        {
                            for (int i = 0; i < ToothHole.Length; i++)
                            {
                                ToothHole[i].GetComponent<Animator>().Play("New State");
                            }
                        }
                        break;
                    case 1:
                        for (int i = 0; i < ToothDirty.Length; i++)
                        {
                            ToothDirty[i].GetComponent<Animator>().Play("New State");
                        }
                        // Stops the scrubbing particles that ToolManager may have left playing.
                        Particle.Stop();
                        break;
                    case 2:
                        for (int i = 0; i < ToothTrash.Length; i++)
                        {
                            ToothTrash[i].GetComponent<Animator>().Play("New State");
                        }
                        break;
                    case 3:
                        for (int i = 0; i < DirtyTooth.Length; i++)
                        {
                            DirtyTooth[i].GetComponent<Animator>().Play("New State");
                        }
                        Particle.Stop();
                        break;
                    case 4:
                        for (int i = 0; i < RottenTooth.Length; i++)
                        {
                            // Skips the tooth whose pull animation is playing, so it is not cut
                            // short.
                            if(i != numberRotten)
                                RottenTooth[i].GetComponent<Animator>().Play("New State");
                        }
                        break;
                    default:
                        break;
                }


            }


        }
    }
    /// <summary>
    /// Runs after TargetManager in the same frame, so a tool released this frame is already null
    /// and is not tested. Each test uses the tool's first child as its working tip.
    /// </summary>
    void ToolManager()
    {
        if (target != null)
        {
            switch (numberInventory)
            {
                case 0:
                    for (int i = 0; i < ToothHole.Length; i++)
                    {
                        // The drill is hidden while it works, so a drilling starts only once.
                        if (Vector2.Distance(ToothHole[i].transform.position, target.transform.GetChild(0).position) < 0.25f && ToothHole[i].activeSelf && target.activeSelf)
                        {
                            StartCoroutine(StartHoleGameCorountine(ToothHole[i]));
                        }
                    }
                    break;
                case 1:
                    // Two radii: the last active stain within 0.5 is chosen, but it is scrubbed
                    // only within 0.25. Between the two, particles and sound keep their state;
                    // outside 0.5, both stop.
                    GameObject tooth = null;
                    for (int i = 0; i < ToothDirty.Length; i++)
                    {
                        if (Vector2.Distance(ToothDirty[i].transform.position, target.transform.GetChild(0).position) < 0.5f && ToothDirty[i].activeSelf)
                        {
                            tooth = ToothDirty[i];
                        }
                    }
                    if(tooth != null)
                    {
                        if (Vector2.Distance(tooth.transform.position, target.transform.GetChild(0).position) < 0.25f)
                        {
                            Particle.transform.position = target.transform.GetChild(0).position;
                            if (!Particle.isPlaying)
                            {
                                Particle.Play();
                            }
                            if (!target.transform.GetChild(0).GetComponent<AudioSource>().isPlaying)
                            {
                                target.transform.GetChild(0).GetComponent<AudioSource>().Play();
                            }
                            // Each frame, alpha keeps 1 − deltaTime of itself, so at 60 fps it
                            // falls below 0.1 after about 137 frames, some 2.3 s of contact. The
                            // tool's sound volume follows the fading alpha.
                            tooth.GetComponent<Image>().color = Color.Lerp(tooth.GetComponent<Image>().color, new Color(1, 1, 1, 0), Time.deltaTime);
                            target.transform.GetChild(0).GetComponent<AudioSource>().volume = tooth.GetComponent<Image>().color.a;
                            
                            if (tooth.GetComponent<Image>().color.a < 0.1f)
                            {
                                tooth.SetActive(false);
                                tooth = null;
                                ScoreGame++;
                                print(ScoreGame);
                            }
                        }
                    }
                    else
                    {
                        if (Particle.isPlaying)
                        {
                            Particle.Stop();
                        }
                        if (target.transform.GetChild(0).GetComponent<AudioSource>().isPlaying)
                        {
                            target.transform.GetChild(0).GetComponent<AudioSource>().Stop();
                        }
                    }
                    break;
                case 2:
                    for (int i = 0; i < ToothTrash.Length; i++)
                    {
                        // DeleteTrashCorountine clears the Trash tag at once, so a piece is caught
                        // only once even though it stays visible for 0.7 s.
                        if (Vector2.Distance(ToothTrash[i].transform.position, target.transform.GetChild(0).position) < 0.45f && ToothTrash[i].tag == "Trash")
                        {
                            StartCoroutine(DeleteTrashCorountine(ToothTrash[i].GetComponent<Animator>()));
                            target.transform.GetChild(0).GetComponent<AudioSource>().Play();
                        }
                    }
                    break;
                case 3:
                    // Same two-radius scrub as the stains in case 1, applied to DirtyTooth.
                    GameObject dTooth = null;
                    for (int i = 0; i < DirtyTooth.Length; i++)
                    {
                        if (Vector2.Distance(DirtyTooth[i].transform.position, target.transform.GetChild(0).position) < 0.5f && DirtyTooth[i].activeSelf)
                        {
                            dTooth = DirtyTooth[i];
                        }
                    }
                    if (dTooth != null)
                    {
                        if (Vector2.Distance(dTooth.transform.position, target.transform.GetChild(0).position) < 0.25f)
                        {
                            Particle.transform.position = target.transform.GetChild(0).position;
                            if (!Particle.isPlaying)
                            {
                                Particle.Play();
                            }
                            if (!target.transform.GetChild(0).GetComponent<AudioSource>().isPlaying)
                            {
                                target.transform.GetChild(0).GetComponent<AudioSource>().Play();
                            }
                            dTooth.GetComponent<Image>().color = Color.Lerp(dTooth.GetComponent<Image>().color, new Color(1, 1, 1, 0), Time.deltaTime);
                            target.transform.GetChild(0).GetComponent<AudioSource>().volume = dTooth.GetComponent<Image>().color.a;
                            
                            if (dTooth.GetComponent<Image>().color.a < 0.1f)
                            {
                                dTooth.SetActive(false);
                                dTooth = null;
                                ScoreGame++;
                                print(ScoreGame);
                            }
                        }
                    }
                    else
                    {
                        if (Particle.isPlaying)
                        {
                            Particle.Stop();
                        }
                        if (target.transform.GetChild(0).GetComponent<AudioSource>().isPlaying)
                        {
                            target.transform.GetChild(0).GetComponent<AudioSource>().Stop();
                        }
                    }
                    break;
                case 4:
                    for (int i = 0; i < RottenTooth.Length; i++)
                    {
                        // An active child 1 marks a tooth that is still rotten. It is cleared
                        // after the pull, so a replaced tooth cannot be pulled again; the pliers
                        // are hidden during the pull, so it starts only once.
                        if (Vector2.Distance( RottenTooth[i].transform.position, target.transform.GetChild(0).position) < 0.25f && RottenTooth[i].activeSelf && RottenTooth[i].transform.GetChild(1).gameObject.activeSelf && target.activeSelf)
                        {
                            // Returning ends the search, so at most one pull starts per frame;
                            // numberRotten remembers the tooth for CreateNewTooth and
                            // TargetManager.
                            StartCoroutine(DeleteRotterCorountine(i));
                            numberRotten = i;
                           
                            return;
                        }
                    }
                    break;
                case 5:
                    // The spray is tested by the tool's own position, within 1 unit of an active
                    // stench. The tool is hidden but stays held; TargetManager ignores the release
                    // until ReturnSpray puts it back.
                    if (!SprayObj.activeSelf && Vector2.Distance(StenchObj.position, target.transform.position) < 1 && StenchObj.gameObject.activeSelf)
                    {
                        SprayObj.SetActive(true);
                        target.SetActive(false);
                    }
                    break;
                default:
                    break;

            }
        }
    }

    /// <summary>
    /// Ends the spray by showing the held tool at its start position and letting go of it. It needs
    /// target to still be set, as case 5 of ToolManager leaves it.
    /// </summary>
    public void ReturnSpray()
    {
        target.SetActive(true);
        target.transform.position = startPos;
        target = null;
    }

    /// <summary>
    /// Pull sequence: the other rotten teeth drop their highlight, the chosen one plays "tooth "
    /// plus its index, and the pliers hide. Child 2's sound starts 0.15 s in. After 1 s the tooth
    /// hides, the pliers come back if still held, and the replacement picker opens with its child
    /// at the same index as the tooth.
    /// </summary>
    IEnumerator DeleteRotterCorountine(int numberAnim)
    {
        for (int i = 0; i < RottenTooth.Length; i++)
        {
            if (i != numberAnim)
                RottenTooth[i].GetComponent<Animator>().Play("New State");
        }
        RottenTooth[numberAnim].GetComponent<Animator>().Play("tooth " + numberAnim);
        target.SetActive(false);
        StartCoroutine(PlayRotterSound(RottenTooth[numberAnim].transform.GetChild(2).GetComponent<AudioSource>()));
        yield return new WaitForSeconds(1.0f);
        RottenTooth[numberAnim].SetActive(false);
        
        // target is null here when the player let go during the pull, since TargetManager already
        // put the pliers back.
        if(target != null)
        {
            target.SetActive(true);
            target.transform.position = startPos;
            target = null;
        }
        NewToothManagerObj.SetActive(true);
        NewToothManagerObj.transform.GetChild(numberAnim).gameObject.SetActive(true);
        RottenTooth[numberAnim].transform.GetChild(1).gameObject.SetActive(false);
        
    }

    IEnumerator PlayRotterSound(AudioSource auidio)
    {
        yield return new WaitForSeconds(0.15f);
        auidio.Play();
    }

    /// <summary>
    /// The tag change comes first so ToolManager stops matching this piece; the point is added only
    /// after the 0.7 s destroy animation, when the piece hides.
    /// </summary>
    IEnumerator DeleteTrashCorountine(Animator anim)
    {
        anim.Play("destroy");
        anim.tag = "Untagged";
        yield return new WaitForSeconds(0.7f);
        anim.gameObject.SetActive(false);
        ScoreGame++;
        print(ScoreGame);
    }

    /// <summary>
    /// tool is the hole tooth being drilled, not the drill. Its child 0 shows and it plays "delete"
    /// while the drill hides. After 1.6 s the hole game opens, the tooth hides and the highlights
    /// reset; the drill stays held, hidden, until the player lets go.
    /// </summary>
    IEnumerator StartHoleGameCorountine(GameObject tool)
    {
        isHoleGame = true;
        tool.transform.GetChild(0).gameObject.SetActive(true);
        tool.GetComponent<Animator>().Play("delete");
        target.SetActive(false);
        yield return new WaitForSeconds(1.6f);
        HoleGame.SetActive(true);
        tool.SetActive(false);
        isHoleGame = false;
        for (int i = 0; i < ToothHole.Length; i++)
        {
            ToothHole[i].GetComponent<Animator>().Play("New State");
        }
    }

    /// <summary>
    /// Puts the pulled tooth back with a new look: it is re-enabled and spawned, and number picks a
    /// sprite from that tooth's array, Tooth1 to Tooth3 for indices 0 to 2. Other indices keep the
    /// old sprite. Requires a pull to have set numberRotten.
    /// </summary>
    public  void CreateNewTooth(int number)
    {
        RottenTooth[numberRotten].SetActive(true);
        RottenTooth[numberRotten].GetComponent<Image>().enabled = true;
        RottenTooth[numberRotten].GetComponent<Animator>().Play("Spawn");
        switch (numberRotten)
        {
            case 0:
                RottenTooth[numberRotten].GetComponent<Image>().sprite = Tooth1[number];
                break;
            case 1:
                RottenTooth[numberRotten].GetComponent<Image>().sprite = Tooth2[number];
                break;
            case 2:
                RottenTooth[numberRotten].GetComponent<Image>().sprite = Tooth3[number];
                break;
            default:
                break;
        }
        
        CloseButton.transform.parent.GetComponent<Animator>().Play("Open button");
    }

    /// <summary>
    /// number indexes both bracket sprite arrays, so both need an entry at number; both images play
    /// Close and the close button is offered.
    /// </summary>
    public void CreateNewBrackets(int number)
    {
        BracketImageUp.sprite = BracketsSpriteUp[number];
        BracketImageDown.sprite = BracketsSpriteDown[number];
        BracketImageUp.GetComponent<Animator>().Play("Close");
        BracketImageDown.GetComponent<Animator>().Play("Close");
        CloseButton.transform.parent.GetComponent<Animator>().Play("Open button");
    }

    public void CloseNewTooth()
    {
        StartCoroutine(CloseNewToothCorountine());
    }
    /// <summary>
    /// After 0.7 s of button and panel animation, an active child 3 means this was the braces
    /// picker, so the braces job starts and scores later in Update; otherwise a tooth was replaced
    /// and scores now. All four picker children are hidden for the next opening.
    /// </summary>
    IEnumerator CloseNewToothCorountine()
    {
        yield return new WaitForSeconds(.1f);
        CloseButton.transform.parent.GetComponent<Animator>().Play("Close button");
        yield return new WaitForSeconds(.1f);
        CloseButton.transform.parent.GetComponent<Animator>().Play("Close");
        yield return new WaitForSeconds(0.5f);
        if (NewToothManagerObj.transform.GetChild(3).gameObject.activeSelf)
        {
            isBracketsWork = true;
        }
        else
        {
            ScoreGame++;
        }
        NewToothManagerObj.SetActive(false);
        NewToothManagerObj.transform.GetChild(0).gameObject.SetActive(false);
        NewToothManagerObj.transform.GetChild(1).gameObject.SetActive(false);
        NewToothManagerObj.transform.GetChild(2).gameObject.SetActive(false);
        NewToothManagerObj.transform.GetChild(3).gameObject.SetActive(false);
        print(ScoreGame);
    }


    /// <summary>
    /// Ignored while braces straighten or the spray runs. SetAsLastSibling draws the tool over its
    /// siblings, and the "insert" animations highlight this tool's targets until TargetManager
    /// resets them on release. Index 5 has no highlights.
    /// </summary>
    public void DragInventory(int number)
    {
        if (isBracketsWork)
        {
            return;
        }
        if (SprayObj.activeSelf)
        {
            return;
        }
        startPos = InventoryObj[number].transform.position;
        target = InventoryObj[number];
        target.transform.SetAsLastSibling();
        numberInventory = number;
        //Show dirty tooth
        switch (numberInventory)
        {
            case 0:
                for (int i = 0; i < ToothHole.Length; i++)
                {
                    ToothHole[i].GetComponent<Animator>().Play("insert");
                }
                break;
            case 1:
                for (int i = 0; i < ToothDirty.Length; i++)
                {
                    ToothDirty[i].GetComponent<Animator>().Play("insert");
                }
                break;
            case 2:
                for (int i = 0; i < ToothTrash.Length; i++)
                {
                    ToothTrash[i].GetComponent<Animator>().Play("insert");
                }
                break;
            case 3:
                for (int i = 0; i < DirtyTooth.Length; i++)
                {
                    DirtyTooth[i].GetComponent<Animator>().Play("insert");
                }
                break;
            case 4:
                for (int i = 0; i < RottenTooth.Length; i++)
                {
                    RottenTooth[i].GetComponent<Animator>().Play("insert");
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Click tools with no drag: 6 fades into the microbe game, 7 opens the X-ray game only the
    /// first time, and 8 opens the braces picker, child 3 of NewToothManagerObj, which
    /// CloseNewToothCorountine checks.
    /// </summary>
    public void ClickInventory(int number)
    {
        switch (number)
        {
            case 6:
                StartCoroutine(OpenMicrobGame());
                break;
            case 7:
                if (isXRayGameReady)
                {
                    XRayGame.SetActive(true);
                    isXRayGameReady = false;
                }
                
                break;
            case 8:
                NewToothManagerObj.SetActive(true);
                NewToothManagerObj.transform.GetChild(3).gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// The panel closes for 0.5 s, and the microbe game appears as it opens again.
    /// </summary>
    IEnumerator OpenMicrobGame()
    {
        BlackPanel.Play("Close");
        yield return new WaitForSeconds(0.5f);
        BlackPanel.Play("Open");
        MicrobGame.SetActive(true);
    }

    /// <summary>
    /// Slides the toolbar between three pages: dir 0 moves toward page 0 and dir 1 toward page 2.
    /// Arrows[0] is hidden on page 0 and Arrows[1] on page 2. For example, dir 1 on page 1 slides
    /// page 1 out, shows page 2 after 0.625 s and unlocks after 0.81 s more.
    /// </summary>
    public void Arrow(int dir)
    {
        if (inNotMoveArrow)
        {
            return;
        }
        inNotMoveArrow = true;
        // Animators run only during a slide; ArrowCorountine turns them off afterwards so the
        // pages keep their final pose.
        for (int i = 0; i < ToolsAnimators.Length; i++)
        {
            ToolsAnimators[i].GetComponent<Animator>().enabled = true;
        }
        switch (dir)
        {
            case 0:
                switch (numberToolbar)
                {
                    case 1:
                        ToolsAnimators[1].GetComponent<Animator>().Play("right (right)");
                        StartCoroutine(ArrowCorountine(ToolsAnimators[0], "right", ToolsAnimators[1]));
                        numberToolbar = 0;
                        Arrows[1].SetActive(true);
                        Arrows[0].SetActive(false);
                        break;
                    case 2:
                        ToolsAnimators[2].GetComponent<Animator>().Play("right");
                        StartCoroutine(ArrowCorountine(ToolsAnimators[1], "right (left)", ToolsAnimators[2]));
                        numberToolbar = 1;
                        Arrows[1].SetActive(true);
                        break;
                    default:
                        break;
                }
                break;
            case 1:
                switch (numberToolbar)
                {
                    case 0:
                        ToolsAnimators[0].GetComponent<Animator>().Play("left");
                        StartCoroutine(ArrowCorountine(ToolsAnimators[1], "left (right)", ToolsAnimators[0]));
                        Arrows[0].SetActive(true);
                        numberToolbar = 1;
                        break;
                    case 1:
                        ToolsAnimators[1].GetComponent<Animator>().Play("left (left)");
                        StartCoroutine(ArrowCorountine(ToolsAnimators[2], "left", ToolsAnimators[1]));
                        Arrows[1].SetActive(false);
                        Arrows[0].SetActive(true);
                        numberToolbar = 2;
                        break;
                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Waits for the outgoing page's animation, shows the incoming page with nameAnim and hides
    /// closeObj, then waits for the slide to finish before unlocking Arrow.
    /// </summary>
    IEnumerator ArrowCorountine(GameObject anim, string nameAnim, GameObject closeObj)
    {
        yield return new WaitForSeconds(0.625f);
        anim.SetActive(true);
        anim.GetComponent<Animator>().Play(nameAnim);
        closeObj.SetActive(false);
        yield return new WaitForSeconds(0.81f);
        inNotMoveArrow = false;
        for (int i = 0; i < ToolsAnimators.Length; i++)
        {
            ToolsAnimators[i].GetComponent<Animator>().enabled = false;
        }
    }
}
