/*
 * Yield instructions for the level scripts. The black-screen ones fade the black screen in or out
 * over the duration, then leave it active or not as told. The text ones type a text on the full
 * screen or in the dialogue box and wait until it is typed and read, then call onShown if given.
 */
using System;
using Febucci.UI;
using UnityEngine;
using UnityEngine.UI;

namespace GGJ
{
    public abstract class WaitForBlackScreen : CustomYieldInstruction
    {
        readonly Image image = UIManager.inst.BlackScreen;
        readonly float from, to, duration, start = Time.time;
        readonly bool active;

        protected WaitForBlackScreen(float to, float duration, bool active)
        {
            this.to = to;
            this.duration = duration;
            this.active = active;
            image.gameObject.SetActive(true);
            from = image.color.a;
        }

        public override bool keepWaiting
        {
            get
            {
                var t = duration > 0 ? Mathf.Clamp01((Time.time - start) / duration) : 1;
                image.color = new Color(image.color.r, image.color.g, image.color.b, Mathf.Lerp(from, to, t));
                if (t < 1) return true;
                image.gameObject.SetActive(active);
                return false;
            }
        }
    }

    public class WaitForShowBlackScreen : WaitForBlackScreen
    {
        public WaitForShowBlackScreen(float duration, bool active) : base(1, duration, active)
        {
        }
    }

    public class WaitForHideBlackScreen : WaitForBlackScreen
    {
        public WaitForHideBlackScreen(float duration, bool active) : base(0, duration, active)
        {
        }
    }

    public abstract class WaitForText : CustomYieldInstruction
    {
        const float ReadingPause = 1f;
        readonly TypewriterByCharacter typewriter;
        readonly Action onShown;
        float readUntil = -1;

        protected WaitForText(TypewriterByCharacter typewriter, string text, Action onShown)
        {
            this.typewriter = typewriter;
            this.onShown = onShown;
            typewriter.ShowText(text);
        }

        public override bool keepWaiting
        {
            get
            {
                if (typewriter.isShowingText) return true;
                if (readUntil < 0) readUntil = Time.time + ReadingPause;
                if (Time.time < readUntil) return true;
                onShown?.Invoke();
                return false;
            }
        }
    }

    public class WaitForFullScreenText : WaitForText
    {
        public WaitForFullScreenText(string text, Action onShown) : base(UIManager.inst.FullScreenText, text, onShown)
        {
        }
    }

    public class WaitForDialogText : WaitForText
    {
        public WaitForDialogText(string text, Action onShown) : base(UIManager.inst.DialogText, text, onShown)
        {
        }
    }
}
