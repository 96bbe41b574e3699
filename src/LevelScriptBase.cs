/*
 * Base for level scripts. Start enables a new input map and runs the MainScript coroutine, which
 * subclasses override. Whichever of OnLevelVictory or OnLevelGameOver is called first disables
 * input and runs its ending. Victory waits half a second, runs the BeforeNextLevel hook, then asks
 * LevelManager for the next level, while game over shows a full-screen message and restarts.
 * BeginFullScreen and BeginDialogue show text pages one after another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using GGJ;
using Sirenix.OdinInspector;
using UnityEngine;
using Febucci.UI;
using UnityEngine.Serialization;

public class LevelScriptBase : SerializedMonoBehaviour
{
    protected InputConfig Input;
    protected bool victory;
    protected bool gameover;

    private void Start()
    {
        victory = false;
        gameover = false;
        Input = new InputConfig();
        Input.Enable();
        StartCoroutine(MainScript());
    }

    private void OnDestroy()
    {
        // Input is only created in Start, so it can still be null if the object is destroyed
        // before Start has run.
        Input?.Disable();
    }

    public void OnLevelVictory()
    {
        // Victory and game over exclude each other, and any call after the first is ignored.
        if (victory || gameover)
            return;
        victory = true;
        Input.Disable();
        StartCoroutine(Victory());
    }

    public void OnLevelGameOver()
    {
        if (victory || gameover)
            return;
        gameover = true;
        Input.Disable();
        StartCoroutine(GameOver());
    }

    protected virtual IEnumerator MainScript()
    {
        yield return null;
    }

    protected IEnumerator GameOver()
    {
        List<String> list = new List<String> { 
            "<wiggle a=2><size=250><color=#FF002C>Game Over</wiggle></size></color>"
        };
        
        // hide is false, so the black screen stays up while the level restarts.
        yield return StartCoroutine(BeginFullScreen(list, false));
        LevelManager.inst.Restart();
    }

    protected IEnumerator Victory()
    {
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(BeforeNextLevel());
        LevelManager.inst.NextLevel();
    }

    protected virtual IEnumerator BeforeNextLevel()
    {
        yield return null;
    }

    protected IEnumerator BeginFullScreen(List<string> List, bool hide=true)
    {
        AudioManager.StopLevelBGM();
        yield return new WaitForShowBlackScreen(0f, true);
        
        foreach (var text in List)
        {
            yield return new WaitForFullScreenText(text, null);
        }

        if(hide)
            yield return new WaitForHideBlackScreen(0.5f, false);
        AudioManager.PlayLevelBGM();
    }
    
    protected IEnumerator BeginDialogue(List<string> List)
    {
        foreach (var text in List)
        {
            yield return new WaitForDialogText(text, null);
        }
    }
}
