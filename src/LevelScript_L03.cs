/*
 * Runs a short level: MainScript plays the BeginText full-screen sequence and then the
 * BeginDialogueText dialogue, and BeforeNextLevel plays VictoryText. The helpers below react to
 * input events by counting horizontal presses, jumps and toggle clicks and by lighting or dimming
 * the tutorial sprites.
 */
using System.Collections;
using System.Collections.Generic;
using GGJ;
using DialogueToText;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using DG.Tweening;

public class LevelScript_L03 : LevelScriptBase
{
    public Color color;


    [TextArea] public List<string> BeginText = new List<string>();
    [TextArea] public List<string> BeginDialogueText = new List<string>();
    [SerializeField, TextArea] List<string> VictoryText = new List<string>();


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

    float maxPlayerX = -10f;
    bool branchLock = false;
    bool help = false;
    bool black = false;

    protected override IEnumerator BeforeNextLevel()
    {
        yield return StartCoroutine(BeginFullScreen(VictoryText, false));
    }

    protected override IEnumerator MainScript()
    {
        yield return StartCoroutine(BeginFullScreen(BeginText));
        // The yield makes the dialogue start only after the full-screen text has finished.
        yield return StartCoroutine(BeginDialogue(BeginDialogueText));
    }

    void ClickJumpBug()
    {
        // Removes itself from OnClick, so it runs at most once for each subscription.
        PlayerCantJump.OnClick -= ClickJumpBug;
    }

    void ClickMoveBug()
    {
        PlayerCantMove.OnClick -= ClickMoveBug;
    }

    void Test()
    {
        // Plays the victory text outside the normal level flow.
        StartCoroutine(BeginFullScreen(VictoryText));
    }

    void BindMoveTor()
    {
        Input.Main.Move.performed += _ =>
        {
            // Horizontal input within 0.1 of zero is neither counted nor lit, and beyond that the
            // arrow on that side turns fully opaque.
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
        // Any release dims both arrows to half alpha.
        Input.Main.Move.canceled += _ =>
        {
            TutorialMoveLeft.color = new Color(1, 1, 1, 0.5f);
            TutorialMoveRight.color = new Color(1, 1, 1, 0.5f);
        };
    }

    void BindJumpTor()
    {
        // Each jump press adds one and lights only TutorialJump1.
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
        // A click on either toggle adds one to the same counter.
        PlayerCantMove.OnClick += () => { clickCnt++; };
        PlayerCantJump.OnClick += () => { clickCnt++; };
    }
}
