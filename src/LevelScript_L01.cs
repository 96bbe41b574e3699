/*
 * Runs a tutorial level that counts move and jump input from the start. After full-screen text,
 * four counted direction presses bring up a dialogue and the hint. TryHint then waits in the
 * background for much more input before it shows a hint dialogue. The input handlers write the
 * counters and WaitUntil polls them.
 */
using System.Collections;
using System.Collections.Generic;
using GGJ;
using DialogueToText;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;
using DG.Tweening;

public class LevelScript_L01 : LevelScriptBase
{
    public Color color;


    [TextArea] public List<string> BeginText = new List<string>();
    [TextArea] public List<string> TryMoveText = new List<string>();
    [TextArea] public List<string> HintText = new List<string>();
    [SerializeField, TextArea] List<string> LevelVictoryText = new List<string>();


    [SerializeField] public ToggleController PlayerCantMove;
    [SerializeField] public ToggleController PlayerCantJump;
    [SerializeField] public SpriteRenderer TutorialMoveLeft;
    [SerializeField] public SpriteRenderer TutorialMoveRight;
    [SerializeField] public SpriteRenderer TutorialJump1;
    [SerializeField] public SpriteRenderer TutorialJump2;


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

        BindMoveTor();
        BindJumpTor();

        // moveCnt > 3 needs four counted left or right presses, and jumps do not count toward it.
        yield return new WaitUntil(() => moveCnt > 3);
        yield return StartCoroutine(BeginDialogue(TryMoveText));
        Hint.SetActive(true);
        // This starts without a yield, so MainScript finishes while TryHint keeps waiting.
        StartCoroutine(TryHint());
    }

    IEnumerator TryHint()
    {
        // Moves and jumps are summed; for example, 20 counted moves and 6 jumps give 26, which
        // passes.
        yield return new WaitUntil(() => moveCnt + jumpCnt > 25);
        yield return StartCoroutine(BeginDialogue(HintText));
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
        // Plays the victory text as a full-screen sequence outside the normal flow.
        StartCoroutine(BeginFullScreen(LevelVictoryText));
    }

    void BindMoveTor()
    {
        Input.Main.Move.performed += _ =>
        {
            // Horizontal input within 0.1 of zero is ignored; beyond that, the matching arrow
            // turns fully opaque.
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
        // Releasing the move input dims both arrows to half alpha.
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
            // Only TutorialJump2 is lit and dimmed here, and TutorialJump1 is never touched.
            TutorialJump2.color = new Color(1, 1, 1, 1f);
        };
        Input.Main.Jump.canceled += _ =>
        {
            TutorialJump2.color = new Color(1, 1, 1, 0.5f);
        };
    }
}
