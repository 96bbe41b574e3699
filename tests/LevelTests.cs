/*
 * The levels as the host plays them: start, win, lose, keys, move and jump, each level script's
 * flow, and the rules under them (a level ends once, NextLevel's order, the singletons).
 */
using GGJ;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>
/// Each test starts from Level, which clears Engine.Output and resets Time.timeScale to 1, so Said
/// and Count only see lines logged since that load.
/// </summary>
public class LevelTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void LevelStartShowsTheIntroOnTheBlackScreenThenMusicThenDialogue()
    {
        Level("L03", "wait 1");
        Assert.True(UIManager.BlackScreenImage);
        Assert.False(Said("[sound] play levelBGM"));
        Run("wait 3");
        Assert.False(UIManager.BlackScreenImage);
        // IndexOf gives -1 for a missing line, so the check fails if any of the three lines is
        // absent, and otherwise demands the intro, then the music, then the dialogue.
        int intro = Engine.Output.IndexOf("[text] FullScreenText: L03 BeginText"), music = Engine.Output.IndexOf("[sound] play levelBGM");
        Assert.True(0 <= intro && intro < music && music < Engine.Output.IndexOf("[text] DialogText: L03 BeginDialogueText"));
    }

    [Fact]
    public void ReachingTheFlagWinsAndAfterL04ComesL0()
    {
        // Three seconds of walking right reach L04's flag; the win sound is logged exactly once
        // and L0 follows.
        Level("L04", "press d; wait 3; release d");
        Assert.Equal(1, Count("[sound] winSE"));
        Run("wait 5");
        Assert.True(Said("[text] FullScreenText: L04 VictoryText"));
        Assert.Equal("L0", Scene);
    }

    [Fact]
    public void TouchingTheSpikeLosesAndRestartsTheLevel()
    {
        // Walking left for two seconds meets the spike; the restart reloads L03, so its scene line
        // appears twice.
        Level("L03", "press a; wait 2; release a; wait 4");
        Assert.Equal(1, Count("[sound] gameOverSE"));
        Assert.True(Said("[text] FullScreenText: Game Over"));
        Assert.Equal(2, Count("[scene] L03"));
    }

    [Fact]
    public void KeysRestartGoToTheNextLevelAndSpeedUpWhileHeld()
    {
        Level("L03", "wait 0.1");
        // The replaced scene's manager must have its Restart action disabled after the restart.
        var left = LevelManager.inst;
        Run("tap r 1; wait 0.1");
        Assert.Equal(2, Count("[scene] L03"));
        Assert.False(left.Input.Main.Restart.enabled);
        Run("tap n 1; wait 0.1");
        Assert.Equal("L04", Scene);
        // Holding left shift gives ten times speed, and releasing it restores 1.
        Run("press leftShift");
        Assert.Equal(10, Time.timeScale);
        Run("release leftShift");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void ThePlayerMovesAndJumpsOnlyWithItsAbilities()
    {
        Level("L03", "press d; wait 0.5");
        var player = Find<PlayerController>().transform;
        Assert.True(player.position.x > -3);
        Run("release d; wait 0.1");
        // Play must be logged while d is held and stop only after the release.
        Assert.True(Engine.Output.IndexOf("[sound] play runSE") < Engine.Output.IndexOf("[sound] stop runSE"));
        Run("press space; wait 0.1; release space");
        Assert.True(player.position.y > 0.3f);
        Assert.True(Said("[sound] jumpSE"));

        // L01 starts the player without move or jump abilities, so held keys leave it at x = -4
        // and play neither sound.
        Level("L01", "wait 0.1; press d; press space; wait 0.5; release d; release space");
        Assert.Equal(-4, Find<PlayerController>().transform.position.x);
        Assert.False(Said("[sound] jumpSE") || Said("runSE"));
    }

    [Fact]
    public void ALevelEndsOnceAndItsInputStopsThen()
    {
        Level("L01", "wait 3");
        var level = Find<LevelScript_L01>();
        // Game over comes first, so the later victory call is ignored and pressing d leaves the
        // tutorial arrow at half alpha.
        level.OnLevelGameOver();
        level.OnLevelVictory();
        Run("press d");
        Assert.Equal(0.5f, level.TutorialMoveRight.color.a);
        Run("release d; wait 5");
        Assert.True(Said("Game Over"));
        Assert.False(Said("L01 LevelVictoryText"));
        Assert.Equal(2, Count("[scene] L01"));
    }

    [Fact]
    public void NextLevelFromAnUnlistedSceneGoesToTheFirst()
    {
        Level("L03");
        // Registers L03 under a name missing from the level list, so NextLevel starts over from
        // L0.
        Engine.Scenes["Elsewhere"] = Engine.Scenes["L03"];
        Level("Elsewhere", "wait 0.1; tap n 1; wait 0.1");
        Assert.Equal("L0", Scene);
    }

    [Fact]
    public void ASingletonKeepsItsFirstInstanceUntilThatIsDestroyed()
    {
        Level("L03", "wait 4");
        var first = UIManager.inst;
        var copy = new GameObject("Copy");
        copy.AddComponent<UIManager>();
        copy.AddComponent<AudioManager>();
        Run("wait 0.1");
        // Unity's == reports the destroyed copy as null; reloading the scene later lets a new
        // UIManager take the instance.
        Assert.True(copy == null);
        Assert.Same(first, UIManager.inst);
        AudioManager.StopLevelBGM();
        Run("wait 1.1");
        Assert.Equal(1, Count("[sound] stop levelBGM"));
        Level("L03");
        Assert.NotSame(first, UIManager.inst);
        Assert.True(UIManager.IsInitialized);
    }

    [Fact]
    public void L0TeachesMovingThenJumpingThroughItsToggles()
    {
        // After six taps of d the move-bug dialogue and toggle appear, but Move does not exist
        // until PlayerCantMove is clicked.
        Level("L0", "wait 4.5; tap d 6; wait 3");
        Assert.True(Said("[text] DialogText: L0 MoveBugText"));
        Assert.True(Said("[sound] showToggleSE"));
        Assert.Null(Find<PlayerAbility_Move>());
        Run("wait 1.2");
        Assert.True(Find<LevelScript_L0>().Hint.activeSelf);
        Run("click PlayerCantMove; wait 0.1; tap space 5; wait 3.5");
        // The click adds Move to the Character's abilities; jumps then bring up the jump-bug
        // dialogue, and PlayerCantJump ends the lesson with the hint hidden.
        Assert.Contains(Find<PlayerAbility_Move>(), Find<MoreMountains.CorgiEngine.Character>().CharacterAbilities);
        Assert.True(Said("L0 JumpBugText"));
        Run("wait 1.2; click PlayerCantJump; wait 3");
        Assert.NotNull(Find<PlayerAbility_Jump>());
        Assert.True(Said("[text] DialogText: L0 JumpAndMoveBugText"));
        Assert.False(Find<LevelScript_L0>().Hint.activeSelf);
    }

    [Fact]
    public void L01HintsAfterMovesAndAfterManyInputs()
    {
        // Four moves bring the try-move dialogue and the hint; the hint text needs many more
        // inputs, here 22 taps of a.
        Level("L01", "wait 3; tap d 4; wait 3");
        Assert.True(Said("[text] DialogText: L01 TryMoveText"));
        Assert.True(Find<LevelScript_L01>().Hint.activeSelf);
        Assert.False(Said("L01 HintText"));
        Run("tap a 22; wait 3");
        Assert.True(Said("[text] DialogText: L01 HintText"));
    }

    [Theory]
    [InlineData("tap space 3; wait 32; click MovePlatformBug; click PlayerCantMove", "L02 HelpText", "L02 HelpVictory")]
    [InlineData("click PlayerCantMove; press d; wait 0.8; release d; tap space 6; wait 0.5; tap space 6; wait 3", "L02 BlackText", "L02 BlackVictory")]
    [InlineData("click PlayerCantMove", null, "L02 WTFVictory")]
    public void L02EndsAfterHowThePlayerGotThere(string commands, string branch, string victory)
    {
        // Each case shares a three-second start, then walks right to the flag; a null branch
        // checks no dialogue.
        Level("L02", "wait 3; " + commands + "; press d; wait 3; release d; wait 5");
        Assert.True(branch == null || Said("[text] DialogText: " + branch));
        Assert.True(Said("[text] FullScreenText: " + victory));
        Assert.Equal("L03", Scene);
    }
}
