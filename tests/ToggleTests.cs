/*
 * The bug toggles and their actions: a scene's toggle shown and clicked, the bind lists and their
 * visited set on toggles built here, and the actions that a toggle's config runs.
 */
using System.Linq;
using GGJ;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static Play;

public class ToggleTests
{
    [Fact]
    public void AToggleShowsItselfAndAClickFlipsItAndRunsItsActions()
    {
        // On load the toggle labels itself OFF and plays its animator, without the show sound.
        Level("L03", "wait 0.1");
        Assert.True(Said("[text] PlayerCantMoveText: PlayerCantMove: OFF"));
        Assert.True(Said("[animator] PlayerCantMove: Play"));
        Assert.False(Said("showToggleSE"));
        var toggle = Find<ToggleController>();
        // A right click must not flip the toggle.
        Game.Click("PlayerCantMove", PointerEventData.InputButton.Right);
        Assert.False(toggle.toggle.isOn);
        var heard = 0;
        // Counts left clicks through OnClick; two are expected.
        toggle.OnClick += () => heard++;
        Run("click PlayerCantMove");
        Assert.True(toggle.toggle.isOn);
        Assert.True(Said("[text] PlayerCantMoveText: PlayerCantMove: ON"));
        // Turning PlayerCantMove on disables the move ability and plays toggleOnSE; turning it off
        // re-enables the ability with toggleOffSE.
        Assert.False(Find<PlayerAbility_Move>().enabled);
        Assert.True(Said("[sound] toggleOnSE"));
        Run("click PlayerCantMove");
        Assert.True(Find<PlayerAbility_Move>().enabled);
        Assert.True(Said("[sound] toggleOffSE"));
        Assert.Equal(2, heard);
    }

    [Fact]
    public void BoundTogglesFollowAClick()
    {
        Level("L03");
        // Builds B to G then A, all visible, with only D and G on; A gets one toggle in each bind
        // list.
        var t = "BCDEFGA".Select(n => Game.MakeToggle(n.ToString(), Game.Config(n.ToString()), n == 'D' || n == 'G', true)).ToArray();
        var a = t[6];
        a.ClickBindToggles.Add(t[0]);
        a.ClickToOpenToggles.Add(t[1]);
        a.ClickToCloseToggles.Add(t[2]);
        a.StateBindToggles.Add(t[3]);
        a.ForceSame.Add(t[4]);
        a.ForceDiffent.Add(t[5]);
        Run("wait 0.1; click A");
        // After A turns on, B flips on, C is opened, D is closed, E stays off, F takes A's state
        // and G the opposite.
        Assert.Equal(new[] { true, true, false, false, true, false, true }, t.Select(x => x.toggle.isOn));
    }

    [Fact]
    public void AClickSkipsTogglesAlreadyReachedUnlessHidden()
    {
        Level("L03");
        // H is built hidden; A's click list holds A itself, B twice and H twice.
        var t = "ABH".Select(n => Game.MakeToggle(n.ToString(), Game.Config(n.ToString()), false, n != 'H')).ToArray();
        t[0].ClickBindToggles.AddRange(new[] { t[0], t[1], t[1], t[2], t[2] });
        Run("wait 0.1; click A");
        // B flips once despite its duplicate and A is not flipped back, since reached toggles are
        // skipped; hidden H ends off, and only the clicked toggle plays toggleOnSE.
        Assert.Equal(new[] { true, true, false }, t.Select(x => x.toggle.isOn));
        Assert.Equal(1, Count("[sound] toggleOnSE"));

        var pair = "CD".Select(n => Game.MakeToggle(n.ToString(), Game.Config(n.ToString()), false, true)).ToArray();
        Run("wait 0.1");
        // With mutual state binding, the visited set stops the loop and both toggles end on.
        pair[0].StateBindToggles.Add(pair[1]);
        pair[1].StateBindToggles.Add(pair[0]);
        Run("click C");
        Assert.Equal(new[] { true, true }, pair.Select(x => x.toggle.isOn));
    }

    [Fact]
    public void ActionsReparentChangeMovementShowTheBlackScreenAndMoveTheFlag()
    {
        Level("L03", "wait 0.1");
        // Opening sets the player's gravity to 0.5, parents the flag to the player and shows the
        // black screen; closing unparents the flag and hides the screen.
        var config = Game.Config("Test");
        var movement = ScriptableObject.CreateInstance<GGJ.MovementConfig>();
        movement.config = new PhysicsConfig { Gravity = 0.5f };
        config.ActionOnOpen.Add(new TypeObjectAction.ResetMovementAction { TypeOfObject = typeof(PlayerTypeComponent), MovementConfig = movement });
        config.ActionOnOpen.Add(new TypeObjectAction.SetParentAction { TypeOfObject = typeof(FlagTypeComponent), AttachTargetObject = typeof(PlayerTypeComponent) });
        config.ActionOnOpen.Add(new TypeObjectAction.BlackFullScreenAction { Enable = true });
        config.ActionOnClose.Add(new TypeObjectAction.SetParentAction { TypeOfObject = typeof(FlagTypeComponent) });
        config.ActionOnClose.Add(new TypeObjectAction.BlackFullScreenAction { Enable = false });
        Game.MakeToggle("Test", config, false, true);
        Run("wait 0.1; click Test; wait 0.1");
        var player = Find<PlayerController>();
        var flag = Find<FlagTypeComponent>().transform;
        Assert.Equal(0.5f, player.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Same(player.transform, flag.parent);
        // Parenting keeps the flag at x = 8; after walking, the flag has moved past 10 with the
        // player and stays put once unparented.
        Assert.Equal(8f, flag.position.x);
        Assert.True(Find<BlackScreenTypeComponent>().gameObject.activeSelf);
        Run("press d; wait 0.5; release d; click Test");
        var x = flag.position.x;
        Assert.True(x > 10);
        Assert.Null(flag.parent);
        Assert.False(Find<BlackScreenTypeComponent>().gameObject.activeSelf);
        Run("press d; wait 0.2; release d");
        Assert.Equal(x, flag.position.x);

        config = Game.Config("Flag follows");
        // SetFlagToMove alone parents the flag to the player too.
        config.ActionOnOpen.Add(new TypeObjectAction.SetFlagToMove());
        Game.MakeToggle("Flag follows", config, false, true);
        Run("wait 0.1; click Flag follows");
        Assert.Same(player.transform, flag.parent);
    }
}
