/*
 * Runs a line-drawing puzzle. The player drags the pointer from point to point. Each pair of
 * touched points becomes a key made by joining their tags, and that key is checked against the
 * level's allowed paths. Update drives both pointer input and an animated hint hand. The undo,
 * restart and hint handlers edit the same shared lists of visited points, drawn paths and pending
 * double-line paths. Completing every allowed path starts a coroutine that advances and saves
 * level progress through PlayerPrefs, refreshes the level buttons and shows the end panels.
 * setLinecolor picks paired colours for the line and the points, and serializable classes at the
 * end describe a level's layout.
 */
using UnityEngine;
using System.Collections.Generic;
using FullSerializer;

using System.IO;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;
using System.Collections;

/// <summary>
/// Board controller; other code reaches it through the static instance, as gameOverCoroutine does
/// with instance.SelectedLevel.
/// </summary>
public class DrawLine : MonoBehaviour
{
    /// <summary>
    /// Set only by the first Awake to run, so later copies leave it pointing at the first one.
    /// </summary>
    public static DrawLine instance = null;
    /// <summary>
    /// Path sprites on the board; entry i pairs with possibalPathString[i], and the level is won
    /// when checkedPathString reaches this list's count.
    /// </summary>
    public List<GameObject> possiblePathObject;

    [Header("LINE OBJECTS")]
    public LineRenderer line;
    public Material material;
    public int currLines = 0;

    [Header("POSITION OBJECTS")]
    public Vector3 mousePos;
    /// <summary>
    /// Points being joined: element 0 is the anchor the line starts from, and a second entry exists
    /// only while its pair is tested in Update.
    /// </summary>
    public List<GameObject> detectedPointObject;
    /// <summary>
    /// Copy of mousePos that is tested against point colliders every frame.
    /// </summary>
    private Vector3 pressedPosition;
    public Color pointObjectOrignalColor;
    /// <summary>
    /// Index into HintObjects that the hint hand is heading for; being static, it is shared by
    /// every DrawLine.
    /// </summary>
    static int hintIndex = 0;
    public float speed, waitTime;
    public GameObject HandObject;
    /// <summary>
    /// Hints left, stored under the PlayerPrefs key "hitValue"; Awake defaults it to 5 when the key
    /// is absent.
    /// </summary>
    public int HintValue;
    public Text HitText;
    public float duration = 0;
    public float timeToProcess;
    public float step = 0;
    public bool _isMove = false;
    public Sprite orignalSprite;
    public Sprite dotetedLineSprite;
    public Sprite defaultPathSprite;
    public Color lineColor, doubleLineColor;

    [Header("LEVEL OBJECTS")]
    public string SelectedLevel;
    private int levelValue;
    private int unlockedlevelValue;

    [Header("POSSIBAL PATH OBJECTS")]
    public List<string> possibalPathString = new List<string>();
    /// <summary>
    /// Every accepted stroke in order, including first passes over double lines, so undo can pop
    /// them last-in-first-out; undoLastCheckedPathObject is kept in step with it.
    /// </summary>
    public List<string> undoCheckedPathString = new List<string>();
    /// <summary>
    /// Only completed paths; a double-line path lands here on its second pass.
    /// </summary>
    public List<string> checkedPathString = new List<string>();
    public List<GameObject> undoLastCheckedPathObject = new List<GameObject>();
    public List<GameObject> lastCheckedPathObject = new List<GameObject>();
    /// <summary>
    /// _ismouseClamp reads pos[0] to pos[3], so four corner transforms must be assigned.
    /// </summary>
    public Transform[] pos = new Transform[1];

    [Header("POINT OBJECTS")]
    public GameObject[] point_objects = new GameObject[4];
    /// <summary>
    /// Order in which points were visited; undo returns the anchor to entry Count-2.
    /// </summary>
    public List<GameObject> checkedPointObject = new List<GameObject>();

    [Header("HIT OBJECTS")]
    public Sprite[] hitObjectSprite = new Sprite[30];
    public List<GameObject> HintObjects = new List<GameObject>();
    public bool move = true;

    [Header("NOTPOSSIBAL PATH OBJECTS")]
    public List<string> notPossibalPathString = new List<string>();

    [Header("DOUBLELINE PATH OBJECTS")]
    public List<string> doubleLinePathString = new List<string>();
    /// <summary>
    /// Double-line keys whose first pass is still outstanding; refilled from doubleLinePathString
    /// on restart and when the undo history empties.
    /// </summary>
    public List<string> tempDoubleLinePathString = new List<string>();

    /// <summary>
    /// Parallel arrays: setLinecolor takes the line colour and the point colour from the same
    /// index.
    /// </summary>
    public Color[] lineColorsArray = new Color[6], pointColorsArray = new Color[6];


    void Awake()
    {

        if (instance == null)
            instance = this;

        // Reading prefs in Awake makes HintValue and SelectedLevel ready before any Start runs.
        // The "level" and "unlockedlevel" keys default to 0 when absent.
        HintValue = PlayerPrefs.GetInt("hitValue", 5);
        HitText.text = HintValue.ToString();

        levelValue = PlayerPrefs.GetInt("level");
        SelectedLevel = levelValue.ToString();

        unlockedlevelValue = PlayerPrefs.GetInt("unlockedlevel");
    }
    void Start()
    {
        // Invoke calls the method by its name string, so renaming setLinecolor breaks this call
        // without a compile error.
        Invoke("setLinecolor", 0.05f);

    }

    void Update()
    {

        // Hint playback: colliders stay off each frame so the player cannot touch points while the
        // hand moves.
        if (_isMove)
        {
            HandObject.SetActive(true);
            setPointObjectColiderValue(false);
            // MoveTowards lands exactly on its target once the step covers the remaining distance,
            // so this equality does succeed. The index then advances, except at the last hint
            // object.
            if (HandObject.transform.position == HintObjects[hintIndex].transform.position && hintIndex < HintObjects.Count - 1)
            {
                Debug.Log("i_ hand" + hintIndex);
                hintIndex++;

            }
            else
            {
                // At speed 5 and 60 frames per second, the hand moves about 0.083 world units per
                // frame.
                step = speed * Time.deltaTime;
                HandObject.transform.position = Vector3.MoveTowards(HandObject.transform.position, HintObjects[hintIndex].transform.position, step);

                UIManagerScript.instance.gamePlayPanal_HitButton.interactable = false;
                UIManagerScript.instance.gamePlayPanal_ResetButton.interactable = false;
                UIManagerScript.instance.gamePlayPanal_BackButton.interactable = false;

            }


            // Arriving at the last hint object ends playback and restores the colliders, the
            // buttons and the line.
            if (HandObject.transform.position == HintObjects[(HintObjects.Count - 1)].transform.position)
            {
                _isMove = false;
                HandObject.SetActive(false);
                setPointObjectColiderValue(true);

                UIManagerScript.instance.gamePlayPanal_HitButton.interactable = true;
                UIManagerScript.instance.gamePlayPanal_ResetButton.interactable = true;
                UIManagerScript.instance.gamePlayPanal_BackButton.interactable = true;

                if (line != null)
                {
                    line.enabled = true;

                }

            }
        }



        if (Input.GetMouseButtonDown(0))
        {
            if (line == null)
            {
                // A destroyed line compares equal to null in Unity, so a fresh line is built after
                // a restart or a win.
                createLine();
            }

            mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The z value is zeroed so the pointer lies in the board's plane; otherwise the
            // collider-bounds test below could miss.
            mousePos.z = 0;

            // When exactly two points have been visited, both ends of the line collapse onto the
            // pointer.
            if (checkedPointObject.Count == 2 && line != null)
            {
                line.SetPosition(0, mousePos);
                line.SetPosition(1, mousePos);
            }

            // The end of the line follows the pointer only inside the board rectangle, and only
            // while an anchor exists.
            if (_ismouseClamp(mousePos) && detectedPointObject.Count > 0)
            {
                line.SetPosition(1, mousePos);
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (line)
            {
                // On release the line shrinks onto the anchor, so no stroke is left dangling.
                if (detectedPointObject.Count > 0 && line.positionCount != 0)
                {
                    line.SetPosition(0, detectedPointObject[0].transform.position);
                    line.SetPosition(1, detectedPointObject[0].transform.position);
                }
            }

        }
        else if (Input.GetMouseButton(0))
        {
            if (line)
            {

                mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                mousePos.z = 0;

                // While dragging, the end of the line tracks the pointer within the board
                // rectangle.
                if (_ismouseClamp(mousePos) && detectedPointObject.Count > 0 && line.positionCount != 0)
                {
                    line.SetPosition(1, mousePos);
                }
            }
        }

        // mousePos keeps its last value between frames, so the point test below also runs when
        // there is no input.
        pressedPosition = mousePos;

        for (int j = 0; j < point_objects.Length; j++)
        {
            // Unity reports empty bounds for a disabled collider, so
            // setPointObjectColiderValue(false) stops points from matching here.
            if (point_objects[j].GetComponent<Collider>().bounds.Contains(pressedPosition))
            {
                // The start of the line snaps to the centre of the point under the pointer.
                if (line.positionCount != 0)
                {
                    line.SetPosition(0, point_objects[j].transform.position);

                }
                // Each point is added to detectedPointObject only once; repeated frames over the
                // same point do nothing more.
                if (!detectedPointObject.Contains(point_objects[j]))
                {

                    detectedPointObject.Add(point_objects[j]);

                    // Visit order skips an immediate repeat of the last visited point.
                    if (checkedPointObject.Count != 0)
                    {
                        if (checkedPointObject[(checkedPointObject.Count) - 1] != point_objects[j])
                        {
                            checkedPointObject.Add(point_objects[j]);

                        }
                    }
                    else
                    {
                        // The very first point becomes the anchor, and its highlight is switched
                        // on.
                        checkedPointObject.Add(point_objects[j]);
                        detectedPointObject[0].transform.GetChild(0).gameObject.SetActive(true);
                    }

                    // Pair test. For example, anchor tag "A" and new tag "B" give "AB" and "BA",
                    // and the stroke is valid if possibalPathString holds either one.
                    if (detectedPointObject.Count == 2)
                    {
                        string firstTag = detectedPointObject[0].tag;
                        string secondTag = detectedPointObject[1].tag;

                        string pathString1 = firstTag + secondTag;
                        string pathString2 = secondTag + firstTag;

                        bool noPathMatched = true;
                        for (int i = 0; i < possiblePathObject.Count; i++)
                        {
                            if (possibalPathString[i] == pathString1 || possibalPathString[i] == pathString2)
                            {
                                // Accepted only if neither order is already completed and the
                                // drawn order is not refused.
                                if (!checkedPathString.Contains(pathString1) && !checkedPathString.Contains(pathString2) && !notPossibalPathString.Contains(pathString1))
                                {
                                    noPathMatched = false;
                                    possiblePathObject[i].GetComponent<SpriteRenderer>().color = lineColor;
                                    // First pass over a double line: the key leaves the pending
                                    // list but stays out of checkedPathString, so the same key is
                                    // accepted once more. The second pass takes the else branch
                                    // and counts as completed.
                                    if (tempDoubleLinePathString.Contains(pathString1) || tempDoubleLinePathString.Contains(pathString2))
                                    {
                                        tempDoubleLinePathString.Remove(pathString1);
                                        tempDoubleLinePathString.Remove(pathString2);
                                        possiblePathObject[i].GetComponent<SpriteRenderer>().sprite = defaultPathSprite;
                                        possiblePathObject[i].GetComponent<SpriteRenderer>().color = doubleLineColor;
                                    }
                                    else
                                    {
                                        checkedPathString.Add(pathString1);
                                        lastCheckedPathObject.Add(possiblePathObject[i]);
                                    }
                                    // Both passes go into the undo history, each with the path
                                    // object it coloured.
                                    undoCheckedPathString.Add(pathString1);
                                    undoLastCheckedPathObject.Add(possiblePathObject[i]);
                                    // The old anchor is dropped, so the new point becomes the
                                    // anchor and its highlight is made the only one lit.
                                    detectedPointObject.RemoveAt(0);
                                    if (!detectedPointObject[0].transform.GetChild(0).gameObject.activeSelf)
                                    {
                                        setAllPointChildValue(false);
                                        detectedPointObject[0].transform.GetChild(0).gameObject.SetActive(true);

                                    }
                                    soundManagerScript.instance.playSound(1);

                                    // Double lines count only after their second pass, so the win
                                    // waits until both passes are drawn.
                                    if (checkedPathString.Count == possiblePathObject.Count)
                                    {
                                        setAllPointChildValue(true);

                                        gameOver();
                                        // Breaking out prevents further matching after gameOver
                                        // has started.
                                        break;
                                    }


                                }

                            }
                        }
                        if (noPathMatched)
                        {
                            // Rejected stroke: the new point is removed from both lists, and the
                            // line snaps back to the anchor.
                            detectedPointObject.RemoveAt(detectedPointObject.Count - 1);
                            checkedPointObject.RemoveAt(checkedPointObject.Count - 1);
                            if (detectedPointObject.Count > 0 && line.positionCount != 0)
                            {
                                line.SetPosition(0, detectedPointObject[0].transform.position);
                                line.SetPosition(1, detectedPointObject[0].transform.position);
                            }
                        }


                    }

                }
            }

        }

    }
    /// <summary>
    /// Switches the highlight child of every point on or off together.
    /// </summary>
    public void setAllPointChildValue(bool Value)
    {
        for (int i = 0; i < point_objects.Length; i++)
        {
            point_objects[i].transform.GetChild(0).gameObject.SetActive(Value);
        }
    }

    public void gameOver()
    {
        StartCoroutine(gameOverCoroutine());
    }

    /// <summary>
    /// Example: with points A, B, C visited through strokes AB and BC, undo makes B the anchor,
    /// uncolours BC and pops the BC key and point C. It expects checkedPointObject to hold at least
    /// two entries.
    /// </summary>
    public void undoButtonClick()
    {
        soundManagerScript.instance.playSound(0);
        if (undoCheckedPathString.Count != 0)
        {
            detectedPointObject.Clear();
            detectedPointObject.Add(checkedPointObject[(checkedPointObject.Count) - 2]);
            if (!detectedPointObject[0].transform.GetChild(0).gameObject.activeSelf)
            {
                setAllPointChildValue(false);
                detectedPointObject[0].transform.GetChild(0).gameObject.SetActive(true);

            }
            // A double line still in lineColor has had both passes drawn, so it drops back to half
            // alpha and its first pass remains.
            if (doubleLinePathString.Contains(undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].tag) && undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].GetComponent<SpriteRenderer>().color == lineColor)
            {
                undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].GetComponent<SpriteRenderer>().color = doubleLineColor;
            }
            else
            {
                // A single path, or the first pass of a double line, turns white; a double line
                // also gets its dotted sprite back and is requeued as pending, using its tag as
                // the key.
                undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].GetComponent<SpriteRenderer>().color = Color.white;

                if (doubleLinePathString.Contains(undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].tag))
                {
                    undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].GetComponent<SpriteRenderer>().sprite = dotetedLineSprite;

                    Debug.Log("Name = " + undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].transform.tag);
                    tempDoubleLinePathString.Add(undoLastCheckedPathObject[(undoLastCheckedPathObject.Count) - 1].transform.tag);
                }
            }
            if (checkedPathString.Count != 0)
            {
                // Completed lists are popped only when the stroke being undone is the one that
                // completed the latest path.
                if (undoCheckedPathString[(undoCheckedPathString.Count) - 1] == checkedPathString[(checkedPathString.Count) - 1])
                {
                    checkedPathString.RemoveAt(checkedPathString.Count - 1);
                    lastCheckedPathObject.RemoveAt(lastCheckedPathObject.Count - 1);
                }
            }


            undoCheckedPathString.RemoveAt(undoCheckedPathString.Count - 1);
            undoLastCheckedPathObject.RemoveAt(undoLastCheckedPathObject.Count - 1);
            checkedPointObject.RemoveAt(checkedPointObject.Count - 1);

            // With no history left, every double line is pending again.
            if (undoCheckedPathString.Count == 0)
            {
                tempDoubleLinePathString.Clear();
                tempDoubleLinePathString.AddRange(doubleLinePathString);
            }
        }

    }

    /// <summary>
    /// Only swaps the panels to ask for confirmation; the reset itself happens in
    /// RestartPanal_YesClick.
    /// </summary>
    public void restAllGameplay()
    {

        UIManagerScript.instance.gamePlayPanal.SetActive(false);
        UIManagerScript.instance.RestartPanal.SetActive(true);
    }

    public void RestartPanal_YesClick()
    {
        UIManagerScript.instance.RestartPanal.SetActive(false);
        // A restart also draws a new random colour pair.
        setLinecolor();
        soundManagerScript.instance.playSound(0);
        detectedPointObject.Clear();
        checkedPathString.Clear();
        checkedPointObject.Clear();
        lastCheckedPathObject.Clear();
        undoCheckedPathString.Clear();
        undoLastCheckedPathObject.Clear();
        // Every path goes back to white, and double lines get back their dotted sprite.
        for (int i = 0; i < possiblePathObject.Count; i++)
        {
            possiblePathObject[i].GetComponent<SpriteRenderer>().color = Color.white;

            if (doubleLinePathString.Contains(possiblePathObject[i].tag))
            {
                possiblePathObject[i].GetComponent<SpriteRenderer>().sprite = dotetedLineSprite;
            }
        }
        if (line)
        {
            // Destroying the line lets Update's null check build a new one on the next press.
            Destroy(line.gameObject);
        }
        setAllPointChildValue(false);
        tempDoubleLinePathString.Clear();
        tempDoubleLinePathString.AddRange(doubleLinePathString);
        UIManagerScript.instance.gamePlayPanal.SetActive(true);
    }

    public void RestartPanal_NoClick()
    {
        UIManagerScript.instance.RestartPanal.SetActive(false);
        UIManagerScript.instance.gamePlayPanal.SetActive(true);
    }




    /// <summary>
    /// Each hint costs one use, which is saved straight away; at zero, the video panel opens
    /// instead.
    /// </summary>
    public void hintButtonClick()
    {
        soundManagerScript.instance.playSound(0);
        if (HintValue > 0)
        {
            StartCoroutine(hintCoroutine());
            setPointObjectColiderValue(false);
            // The line is hidden during playback; Update re-enables it when the hand reaches the
            // end.
            line.enabled = false;
            HintValue = HintValue - 1;
            PlayerPrefs.SetInt("hitValue", HintValue);
            HitText.text = HintValue.ToString();
        }
        else if (HintValue == 0)
        {
            Debug.Log("dfh");

            // Line and points are disabled while the video panel is shown; this method does not
            // turn them back on.
            line.enabled = false;
            instance.setPointObjectColiderValue(false);

            UIManagerScript.instance.WatchVideoPanal.SetActive(true);


        }
    }

    /// <summary>
    /// Re-reads the stored count, which is 0 if the key is absent, then adds one. For example, a
    /// stored 2 becomes 3 and is saved and shown.
    /// </summary>
    public void AddHint()
    {
        HintValue = PlayerPrefs.GetInt("hitValue");
        HintValue = HintValue+1;
        PlayerPrefs.SetInt("hitValue", HintValue);
        HitText.text = HintValue.ToString();
                  }

    /// <summary>
    /// Only sets up the playback; Update moves the hand once _isMove is true. All assignments run
    /// on the coroutine's first step.
    /// </summary>
    IEnumerator hintCoroutine()
    {
        Debug.Log("hint Click");

        HandObject.transform.position = HintObjects[0].transform.position;
        duration = 0;

        hintIndex = 0;
        timeToProcess = 12;
        step = 0;
        speed = 5f;
        _isMove = true;

        yield return new WaitForSeconds(0);
    }

    /// <summary>
    /// Example with totallevel 10: finishing level 3 saves "level" as 4, raises "unlockedlevel" to
    /// 3 if it was lower, and queues "Level_4" for LevelReader.
    /// </summary>
    IEnumerator gameOverCoroutine()
    {
        soundManagerScript.instance.playSound(2);
        UIManagerScript.instance._isgameOver = true;
        Debug.Log("gameover");

        int levelValue = Int32.Parse(instance.SelectedLevel);

        // The level is not raised beyond totallevel + 1, which marks that every level is done.
        if (levelValue <= UIManagerScript.instance.totallevel)
        {
            levelValue++;
        }

        instance.SelectedLevel = levelValue.ToString();

        PlayerPrefs.SetInt("level", levelValue);

        // "unlockedlevel" holds the highest level completed and is written only when it grows.
        if (levelValue - 1 > PlayerPrefs.GetInt("unlockedlevel"))
        {
            PlayerPrefs.SetInt("unlockedlevel", levelValue - 1);
        }


        LevelReader.instance.LevelToBeRead = "Level_" + instance.SelectedLevel;

        int unlockedLevel = PlayerPrefs.GetInt("unlockedlevel");
        UIManagerScript.instance.UnlockLevelText.text = unlockedLevel.ToString();

        if (levelValue == UIManagerScript.instance.totallevel + 1)
        {
            Debug.Log("congratulations...you have cleared all the levels");
            // The PlayerPrefs key makes the analytics event fire once per install.
            if (!PlayerPrefs.HasKey("levelfinished"))
            {
                PlayerPrefs.SetInt("levelfinished", 1);

                FirebaseManager.instance.SendCustomEvent("All_Level_Completed");
            }


            yield return new WaitForSeconds(1);

            UIManagerScript.instance.finalGameoverPanal.SetActive(true);

        }
        else
        if (levelValue < UIManagerScript.instance.totallevel + 1)
        {

            // Buttons 0 to unlockedLevel become playable with a white star, then those below
            // unlockedLevel get a gold star. With unlockedLevel 3, buttons 0–2 turn gold and
            // button 3 stays white.
            for (int k = 0; k <= unlockedLevel; k++)
            {
                if (k < UIManagerScript.instance.totallevel)
                {
                    UIManagerScript.instance.levelButtonArray[k].GetComponent<Button>().interactable = true;
                    UIManagerScript.instance.levelButtonArray[k].transform.GetChild(1).GetComponent<Image>().sprite = UIManagerScript.instance.WhiteStar;
                }
            }

            for (int k = 0; k < unlockedLevel; k++)
            {
                if (k < UIManagerScript.instance.totallevel)
                {
                    UIManagerScript.instance.levelButtonArray[k].transform.GetChild(1).GetComponent<Image>().sprite = UIManagerScript.instance.GoldenStar;
                }
            }

            // The board is locked and the line removed before the two-second pause, so the
            // finished drawing cannot be changed.
            setPointObjectColiderValue(false);
            detectedPointObject.Clear();

            UIManagerScript.instance.gamePlayPanal_BackButton.interactable = false;
            UIManagerScript.instance.gamePlayPanal_ResetButton.interactable = false;
            UIManagerScript.instance.gamePlayPanal_HitButton.interactable = false;
            if (line)
            {
                Destroy(line.gameObject);
            }
            yield return new WaitForSeconds(2f);
            setAllPointChildValue(false);


            if (!UIManagerScript.instance.GameoverPanal.activeSelf)
            {
                UIManagerScript.instance.GameoverPanal.SetActive(true);
            }


            UIManagerScript.instance.gamePlayPanal.SetActive(false);



            soundManagerScript.instance.playSound(3);


            LevelReader.instance.parent.SetActive(false);

            AdmobManager.instance.ShowInterstitial();
        }
    }

    /// <summary>
    /// Toggles the BoxCollider on each point, which turns the pointer test in Update on or off.
    /// </summary>
    public void setPointObjectColiderValue(bool Value)
    {
        for (int i = 0; i < point_objects.Length; i++)
        {
            point_objects[i].GetComponent<BoxCollider>().enabled = Value;

        }
    }
    /// <summary>
    /// Opens the restart confirmation and re-enables points and buttons that gameOverCoroutine had
    /// locked.
    /// </summary>
    public void restartButtonClick()
    {
        restAllGameplay();
        setPointObjectColiderValue(true);

        UIManagerScript.instance.GameoverPanal.SetActive(false);
        UIManagerScript.instance.gamePlayPanal_BackButton.interactable = true;
        UIManagerScript.instance.gamePlayPanal_ResetButton.interactable = true;
        UIManagerScript.instance.gamePlayPanal_HitButton.interactable = true;
    }

    /// <summary>
    /// Reads the mousePos field. It returns true when the pointer is right of and below pos[0],
    /// left of and below pos[1], right of and above pos[2], and left of and above pos[3].
    /// </summary>
    public bool _ismouseClamp(Vector3 mousepos)
    {
        if (mousePos.x > pos[0].position.x)
        {
            if (mousePos.y < pos[0].position.y)
            {
                if (mousePos.x < pos[1].position.x)
                {
                    if (mousePos.y < pos[1].position.y)
                    {
                        if (mousePos.x > pos[2].position.x)
                        {
                            if (mousePos.y > pos[2].position.y)
                            {
                                if (mousePos.x < pos[3].position.x)
                                {
                                    if (mousePos.y > (pos[3].position.y))
                                    {
                                        return true;
                                    }
                                }

                            }
                        }

                    }
                }
            }
        }
        return false;
    }

    private void createLine()
    {
        // The line uses world-space positions, so SetPosition takes the same world coordinates as
        // mousePos and the point transforms.
        line = new GameObject("Line" + currLines).AddComponent<LineRenderer>();
        line.material = material;
        line.SetVertexCount(2);
        line.SetWidth(.25f, .25f);
        line.useWorldSpace = true;
    }


    public void setLinecolor()
    {
        // The integer Random.Range excludes its maximum, so the index always falls inside
        // lineColorsArray; pointColorsArray must be at least as long.
        int colorIndex = UnityEngine.Random.Range(0, lineColorsArray.Length);

        lineColor = lineColorsArray[colorIndex];
        // Tinting the prefab colours points instantiated later; the loop below recolours those
        // already on the board.
        LevelReader.instance.pointPrefab.GetComponent<SpriteRenderer>().color = pointColorsArray[colorIndex];
        
        // The shared material gives every line using it the new colour.
        material.color = lineColor;
        doubleLineColor = lineColor;
        // A double line after its first pass shows the line colour at half alpha.
        doubleLineColor.a = 0.5f;

        if (point_objects.Length > 0)
        {
            for (int i = 0; i < point_objects.Length; i++)
            {
                Debug.Log(i + "j");
                point_objects[i].GetComponent<SpriteRenderer>().color = pointColorsArray[colorIndex];
            }
        }
    }
    public void GameplayPanal_CreateLevelButtons()
    {
        // One button per level, named and labelled 1 to totallevel and stored at index i-1.
        for (int i = 1; i <= UIManagerScript.instance.totallevel; i++)
        {

            var go = Instantiate(UIManagerScript.instance.buttonPrefab);

            go.transform.SetParent(UIManagerScript.instance.buttonParent, false);
            go.transform.localScale = Vector3.one;
            go.name = "" + i;

            UIManagerScript.instance.levelButtonArray[i - 1] = go;
            go.transform.GetChild(0).GetComponent<Text>().text = (i).ToString();

            var button = go.GetComponent<Button>();

            // A per-iteration copy is needed, because a C# for-loop variable is shared, and every
            // listener would otherwise see totallevel + 1.
            var level = i;
            button.onClick.AddListener(delegate
            {

                UIManagerScript.instance.Level_ButtonClick(level.ToString());

            }
            );

        }
    }

}
/// <summary>
/// Serializable so level data holding arrow placements can be read into it.
/// </summary>
[System.Serializable]
public class Arrow
{
    public CustomTransfom cusTransform;
}
/// <summary>
/// A point's placement and the tag that forms part of path keys.
/// </summary>
[System.Serializable]
public class Point
{

    public CustomTransfom cusTransform;
    public string tagNAme;
}
[System.Serializable]
public class Path
{
    public CustomTransfom cusTransform;
    public string tagNAme;
}
/// <summary>
/// One level's layout: points, arrows, paths, and string arrays of path keys.
/// </summary>
[System.Serializable]
public class LevelData
{

    public string LevelName;
    public Point[] levelPoint;
    public Arrow[] levelArrow;
    public Path[] levelPath;

    public string[] levelpathString;
    public string[] notlevelpathString;
    public string[] doubleLevelliLinePathString;

    public string[] leveltagString;
}
