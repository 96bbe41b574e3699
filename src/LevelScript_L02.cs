/*
 * Runs a branching level that ends in one of three victory texts. After full-screen text, three
 * inputs of any kind start two competing branches. TryBlack fires when the player makes six or
 * more inputs between two counter resets after reaching x > -1. TryHelp fires if, 25 s after the
 * dialogue, the player has never gone past x = -1. branchLock lets only the first branch to fire
 * run its body, and the help and black flags it leaves choose what BeforeNextLevel shows.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GGJ;
using DialogueToText;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using DG.Tweening;

public class LevelScript_L02 : LevelScriptBase
{
    public Color color;


    [TextArea] public List<string> BeginText = new List<string>();
    [TextArea] public List<string> TryMoveText = new List<string>();
    [TextArea] public List<string> HelpText = new List<string>();
    [TextArea] public List<string> BlackText = new List<string>();
    [SerializeField, TextArea] List<string> HelpVictory = new List<string>();
    [SerializeField, TextArea] List<string> BlackVictory = new List<string>();
    [SerializeField, TextArea] List<string> WTFVictory = new List<string>();


    [SerializeField] public ToggleController PlayerCantMove;
    [SerializeField] public ToggleController PlayerCantJump;
    [SerializeField] public ToggleController BlackScreenBug;
    [SerializeField] public ToggleController MovePlatformBug;
    [SerializeField] public SpriteRenderer TutorialMoveLeft;
    [SerializeField] public SpriteRenderer TutorialMoveRight;
    [SerializeField] public SpriteRenderer TutorialJump1;
    [SerializeField] public SpriteRenderer TutorialJump2;


    public GameObject Hint;

    private int moveCnt = 0;
    private int jumpCnt = 0;
    private int clickCnt = 0;

    /// <summary>
    /// Starts at -10 and Update raises it to the largest player x seen; both branches test it
    /// against -1.
    /// </summary>
    float maxPlayerX = -10f;
    bool branchLock = false;
    bool help = false;
    bool black = false;

    GameObject player;

    protected override IEnumerator BeforeNextLevel()
    {
        // help is checked first, and with neither flag set the WTF text plays, for example when
        // the help toggle was shown but never clicked.
        if (help)
        {
            yield return StartCoroutine(BeginFullScreen(HelpVictory, false));
        }
        else if (black)
        {
            yield return StartCoroutine(BeginFullScreen(BlackVictory, false));
        }
        else
        {
            
            yield return StartCoroutine(BeginFullScreen(WTFVictory, false));
        }
        
    }

    protected override IEnumerator MainScript()
    {
        // The player object is looked up once, and Update reads its position every frame.
        player = FindObjectOfType<PlayerTypeComponent>().gameObject;

        yield return StartCoroutine(BeginFullScreen(BeginText));

        BindMoveTor();
        BindJumpTor();
        BindClick();

        // The counters accumulate freely here because ClearCntLoop starts only inside TryBlack.
        yield return new WaitUntil(() => moveCnt + jumpCnt + clickCnt > 2);
        StartCoroutine(TryBlack());
        yield return StartCoroutine(BeginDialogue(TryMoveText));
        // This starts after TryMoveText ends, so the 25 s wait is measured from the end of that
        // dialogue.
        StartCoroutine(TryHelp());
    }

    IEnumerator TryHelp()
    {
        yield return new WaitForSeconds(25);
        if (!branchLock && maxPlayerX <= -1)
        {
            branchLock = true;
            yield return StartCoroutine(BeginDialogue(HelpText));
            MovePlatformBug.gameObject.SetActive(true);
            // help is set only when the toggle is clicked, not when this branch fires.
            MovePlatformBug.OnClick += () => { help = true; };
        }
    }

    IEnumerator TryBlack()
    {
        StartCoroutine(ClearCntLoop());
        // ClearCntLoop zeroes the counters every second, so this needs six or more inputs between
        // two resets while maxPlayerX is above -1.
        yield return new WaitUntil(() => clickCnt + jumpCnt + moveCnt >5 && maxPlayerX>-1);
        if (!branchLock)
        {
            branchLock = true;
            black = true;
            BlackScreenBug.gameObject.SetActive(true);
            yield return new WaitForSeconds(1);
            yield return StartCoroutine(BeginDialogue(BlackText));
        }
    }

    IEnumerator ClearCntLoop()
    {
        while (true)
        {
            Debug.Log(clickCnt + jumpCnt + moveCnt);
            // The first reset happens at once, discarding the inputs counted before TryBlack
            // started; later resets follow every second.
            clickCnt = jumpCnt = moveCnt = 0;
            yield return new WaitForSeconds(1);
        }
    }

    void ClickJumpBug()
    {
        PlayerCantJump.OnClick -= ClickJumpBug;
    }

    void ClickMoveBug()
    {
        PlayerCantMove.OnClick -= ClickMoveBug;
    }

    private void Update()
    {
        // maxPlayerX never decreases, so once the player passes x = -1 the help test at 25 s
        // fails.
        maxPlayerX = Mathf.Max(player.transform.position.x, maxPlayerX);
    }

    void Test()
    {
        StartCoroutine(BeginFullScreen(HelpVictory));
    }

    void BindMoveTor()
    {
        Input.Main.Move.performed += _ =>
        {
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
            TutorialJump1.color = new Color(1, 1, 1, 1f);
        };
        Input.Main.Jump.canceled += _ =>
        {
            TutorialJump1.color = new Color(1, 1, 1, 0.5f);
        };
    }

    void BindClick()
    {
        // Clicks on either toggle add to the same total as moves and jumps.
        PlayerCantMove.OnClick += () => { clickCnt++; };
        PlayerCantJump.OnClick += () => { clickCnt++; };
    }
}
