/*
 * Runs the first tutorial level as one coroutine sequence: full-screen text and a dialogue, then a
 * wait for enough move presses. Next it shows the PlayerCantMove toggle and a hint and waits for a
 * click on the toggle, then does the same for jumping with PlayerCantJump. The input and click
 * handlers write the counters and moveClick, and MainScript polls them through WaitUntil.
 */
using System.Collections;
using System.Collections.Generic;
using GGJ;
using DialogueToText;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using DG.Tweening;

public class LevelScript_L0 : LevelScriptBase
{
    public Color color;
    
    
    [TextArea]
    public List<string > BeginText = new List<string >();
    [TextArea]
    public List<string > BeginDialogueText = new List<string >();
    [TextArea]
    public List<string > MoveBugText = new List<string >();
    [TextArea]
    public List<string > JumpBugText = new List<string >();
    [SerializeField, TextArea]
    List<string > JumpAndMoveBugText = new List<string>();
    [SerializeField, TextArea]
    List<string > LevelVictoryText = new List<string>();
     
    [SerializeField] public ToggleController PlayerCantMove;
    [SerializeField] public ToggleController PlayerCantJump;
    [SerializeField] public SpriteRenderer TutorialMoveLeft;
    [SerializeField] public SpriteRenderer TutorialMoveRight;
    [SerializeField] public SpriteRenderer TutorialJump;


    public GameObject Hint;
    
    private int moveCnt = 0;
    private int jumpCnt = 0;
    private bool moveClick = false;

    protected override IEnumerator BeforeNextLevel()
    {
        yield return StartCoroutine(BeginFullScreen(LevelVictoryText, false));
    }
    
    protected override IEnumerator MainScript()
    {
        yield return StartCoroutine(BeginFullScreen(BeginText));
        yield return StartCoroutine(BeginDialogue(BeginDialogueText));

        BindMoveTor();
        // moveCnt > 5 needs six counted left or right presses.
        yield return new WaitUntil(()=>moveCnt>5);
        yield return StartCoroutine(BeginDialogue(MoveBugText));
        
        PlayerCantMove.gameObject.SetActive(true);
        // ClickMoveBug is attached only after this 1 s delay, so a click during the delay does not
        // set moveClick.
        yield return new WaitForSeconds(1);
        PlayerCantMove.OnClick += ClickMoveBug;
        Hint.SetActive(true);
        yield return new WaitUntil(() => moveClick);
        
        BindJumpTor();
        // jumpCnt > 4 needs five jump presses, counted only from BindJumpTor onward.
        yield return new WaitUntil(() => jumpCnt > 4);
        yield return StartCoroutine(BeginDialogue(JumpBugText));
        
        PlayerCantJump.gameObject.SetActive(true);
        yield return new WaitForSeconds(1);
        PlayerCantMove.OnClick += ClickMoveBug;
        Hint.SetActive(true);

        // MainScript ends here, and the level goes on in ClickJumpBug when the toggle is clicked.
        PlayerCantJump.OnClick += ClickJumpBug;
    }
    
    void ClickJumpBug()
    {
        StartCoroutine(BeginDialogue(JumpAndMoveBugText));
        Hint.SetActive(false);

        // Unsubscribing makes the dialogue start only on the first click.
        PlayerCantJump.OnClick -= ClickJumpBug;
    }

    void ClickMoveBug()
    {
        moveClick = true;
        Hint.SetActive(false);
        // Detaching keeps later clicks from repeating this handler.
        PlayerCantMove.OnClick -= ClickMoveBug;
    }
    
    void Test()
    {
        // Starts the MoveBugText dialogue on its own, outside the MainScript sequence.
        StartCoroutine(BeginDialogue(MoveBugText));
    }
    
    void BindMoveTor()
    {
        Input.Main.Move.performed += _ =>
        {
            // Only horizontal input beyond a 0.1 dead zone counts; for example, x = 0.05 is
            // ignored, while x = -0.6 counts and lights the left arrow.
            if (Input.Main.Move.ReadValue<Vector2>().x > 0.1f)
            {
                moveCnt++;
                TutorialMoveRight.color = new Color(1, 1, 1, 1f);
            }
            else if (Input.Main.Move.ReadValue<Vector2>().x < -0.1f)
            {
                moveCnt++;
                TutorialMoveLeft.color = new Color(1, 1, 1, 1f);
            }
        };
        // Any release dims both arrows back to half alpha, whichever one was lit.
        Input.Main.Move.canceled += _ =>
        {
            TutorialMoveLeft.color = new Color(1, 1, 1, 0.5f);
            TutorialMoveRight.color = new Color(1, 1, 1, 0.5f);
        };
    }

    void BindJumpTor()
    {
        Input.Main.Jump.performed += _ =>
        {
            jumpCnt++;
            TutorialJump.color = new Color(1, 1, 1, 1f);
        };
        Input.Main.Jump.canceled += _ =>
        {
            TutorialJump.color = new Color(1, 1, 1, 0.5f);
        };
    }
}
