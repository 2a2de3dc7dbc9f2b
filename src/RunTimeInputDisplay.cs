/*
 * Draws an on-screen overlay of input strokes from three sources so they can be compared: swipes
 * from the Gesture plugin in blue, points passed as "x|y" strings to IosStartPosRecived and
 * IosEndPosRecived in red, and Unity's own first-touch input in green. Each stroke is appended by
 * UpdateInputs to three parallel lists, and IosIndex and UnityIndex remember which positions came
 * from iOS or Unity; positions in neither are plugin swipes. OnGUI redraws the strokes on every
 * GUI pass, filtered by the show flags, and draws buttons that flip those flags or clear the
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class RunTimeInputDisplay : MonoBehaviour {

    public bool showGUI;
    bool isDrawing;
    string[] parsingString;
    private bool touchInProgress;

    /// <summary>
    /// Index i in startPos, endPos and LineColors describes one stroke; only UpdateInputs appends
    /// and ClearAll empties them, so the three stay the same length.
    /// </summary>
    List<Vector2> startPos = new List<Vector2>();
    List<Vector2> endPos = new List<Vector2>();
    List<Color> LineColors = new List<Color>();
    Vector2 IosStartPos = new Vector2(), IosEndPos = new Vector2();
    bool showIosInput = true, showInputDotTouchesInput = true, showUnityInput = true, clearOnInput = true;
    Vector2 UnityTouchStartPos = new Vector2(), UnityTouchEndPos = new Vector2();

    /// <summary>
    /// Entries are recorded as startPos.Count just before UpdateInputs appends, which is the index
    /// the new stroke takes: with 3 strokes stored, 3 is recorded and the stroke lands at index 3.
    /// </summary>
    List<int> IosIndex = new List<int>(), UnityIndex = new List<int>();

    public static RunTimeInputDisplay Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(RunTimeInputDisplay)) as RunTimeInputDisplay;
            }
            // With no instance in the scene, a new GameObject carrying this component is created,
            // so the getter never returns null.
            if (_instance == null)
            {
                GameObject g = new GameObject("RunTimeInputDisplay");
                _instance = g.AddComponent(typeof(RunTimeInputDisplay)) as RunTimeInputDisplay;
            }
            return _instance;
        }
    }
    private static RunTimeInputDisplay _instance = null;


    /// <summary>
    /// Paired with OnDisable so a disabled overlay stops receiving swipe events.
    /// </summary>
    void OnEnable()
    {
        Gesture.onSwipeE += SwipeRecived;
        InputManager.OnInputStateUpdateEvent += HandleOnInputStateUpdateEvent;
    }

    private void HandleOnInputStateUpdateEvent(InputManager.InputDetectedState obj)
    {
       

    }

    void OnDisable()
    {
        Gesture.onSwipeE -= SwipeRecived;
        InputManager.OnInputStateUpdateEvent -= HandleOnInputStateUpdateEvent;
    }

   

    private void SwipeRecived(SwipeInfo sw)
    {
        // With plugin display off, swipes are not recorded at all, so switching it back on shows
        // no earlier swipes.
        if (showInputDotTouchesInput)
        {
            UpdateInputs(sw.startPoint, sw.endPoint, Color.blue);
        }
    }

    public void UpdateInputs(Vector2 inStartPos, Vector2 inEndPos, Color inLineColor)
    {
        isDrawing = true;

        startPos.Add(CoverHeightDifference(inStartPos));
        endPos.Add(CoverHeightDifference(inEndPos));
        LineColors.Add(inLineColor);
    }

    Vector2 CoverHeightDifference(Vector2 inVect)
    {
        // With Screen.height 1080, y 200 becomes 880; input positions count from the bottom-left,
        // GUI positions from the top-left.
        return new Vector2(inVect.x, Screen.height - inVect.y);// Casting from IOS to Unity changes y pos coordinate
    }
    public void ClearAll()
    {
        isDrawing = false;

        startPos.Clear();
        endPos.Clear();
        LineColors.Clear();
        IosIndex.Clear();
        UnityIndex.Clear();
    }


    void IosStartPosRecived(string inPos)
    {
        // Expects exactly two parts, such as "120|340"; other counts are logged and ignored, and
        // non-numeric parts make float.Parse throw.
        parsingString = inPos.Split(new string[] { "|" }, StringSplitOptions.None);
        if (parsingString.Length == 2)
        {
            // With auto-clear on, each new iOS touch wipes earlier strokes from every source.
            if(clearOnInput && showIosInput)
            {
                ClearAll();
            }
            IosStartPos = CoverHeightDifference(new Vector2(float.Parse(parsingString[0]), float.Parse(parsingString[1])));
        }
        else
        {
            Debug.Log ("RunTimeInputDisplay:IosStartPosRecived Length is not 2 its:" + parsingString.Length);
        }
    }

    void IosEndPosRecived(string inPos)
    {
        parsingString = inPos.Split(new string[] { "|" }, StringSplitOptions.None);
        if (parsingString.Length == 2)
        {
            // Pairs with the last start received; an end with no new start reuses the old one.
            IosEndPos = CoverHeightDifference(new Vector2(float.Parse(parsingString[0]), float.Parse(parsingString[1])));
            IosIndex.Add(startPos.Count);
           
            UpdateInputs(IosStartPos, IosEndPos, Color.red);
        }
        else
        {
            Debug.Log ("RunTimeInputDisplay:IosEndPosRecived Length is not 2 its:" + parsingString.Length);
        }
    }


    void Update()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is tracked; touchInProgress keeps a later Began from replacing
            // the start before the touch ends.
            if (Input.touches[0].phase == TouchPhase.Began && !touchInProgress)
            {
                touchInProgress = true;
                UnityTouchStartPos = Input.touches[0].position;
            }


            if(touchInProgress)
            {
                if(Input.touches[0].phase == TouchPhase.Ended || Input.touches[0].phase == TouchPhase.Canceled)
                {
                    touchInProgress = false;
                    UnityTouchEndPos = Input.touches[0].position;


                    UnityIndex.Add(startPos.Count);
                    UpdateInputs(UnityTouchStartPos, UnityTouchEndPos, Color.green);
                }
            }


        }



    }
    void OnGUI()
    {
        if (!showGUI)
            return;
        if (isDrawing)
        {

            if (startPos != null && endPos != null && LineColors != null)
            {
                for (int i = 0; i < startPos.Count; i++)
                {
                    // A stroke is skipped when its source is hidden; the iOS toggle is ignored in
                    // the macOS editor, so iOS strokes always draw there.
                    if((IosIndex.Contains(i) && !showIosInput && Application.platform != RuntimePlatform.OSXEditor) || (UnityIndex.Contains(i) && !showUnityInput) || (!IosIndex.Contains(i) && !UnityIndex.Contains(i) && !showInputDotTouchesInput))
                    {
                        continue;
                    }
                    Drawing.DrawLine(startPos[i], endPos[i], LineColors[i], 10);
                }
            }
            // The Clear button appears only when iOS input will not clear the strokes itself:
            // auto-clear off, the macOS editor, or iOS hidden.
            if(!clearOnInput || Application.platform == RuntimePlatform.OSXEditor || !showIosInput)
             if (GUI.Button(new Rect(0, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "Clear"))
             {
                 ClearAll();
             }


        }
        if(Application.platform != RuntimePlatform.OSXEditor)
            if(GUI.Button(new Rect(0, Screen.height * 0.4f, Screen.width * 0.2f, Screen.height * 0.1f), "ClearOnIOS\n" + clearOnInput))
            {
                clearOnInput = clearOnInput ? false : true;
            }

        // These right-edge toggles label their current value and change only what is drawn or
        // recorded; stored strokes remain until cleared.
        if (GUI.Button(new Rect(Screen.width - Screen.width * 0.2f, Screen.height * 0.2f, Screen.width * 0.2f, Screen.height * 0.1f), "IOS:" + showIosInput))
        {
            showIosInput = showIosInput ? false : true;
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width * 0.2f, Screen.height * 0.45f, Screen.width * 0.2f, Screen.height * 0.1f), "Unity:" + showUnityInput))
        {
            showUnityInput = showUnityInput ? false : true;
        }
        if (GUI.Button(new Rect(Screen.width - Screen.width * 0.2f, Screen.height * 0.7f, Screen.width * 0.2f, Screen.height * 0.1f), "Plugin:" + showInputDotTouchesInput))
        {
            showInputDotTouchesInput = showInputDotTouchesInput ? false : true;
        }

    }



}
