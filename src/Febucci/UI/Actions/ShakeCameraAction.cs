/*
 * Text Animator action for the shakecamera tag that shakes the main camera with DOTween.
 */
using System.Collections;
using DG.Tweening;
using Febucci.UI.Core;
using Febucci.UI.Core.Parsing;
using UnityEngine;

namespace Febucci.UI.Actions
{
    [CreateAssetMenu(fileName = "ShakeCamera Action", menuName = "Text Animator/Actions/Shake Camera", order = 1)]
    [TagInfo("shakecamera")]
    [System.Serializable]
    public sealed class ShakeCameraAction : ActionScriptableBase
    {
        public override IEnumerator DoAction(ActionMarker action, TypewriterCore typewriter, TypingInfo typingInfo)
        {
            float duration = 1f;
            float strength = 3f;

            // The first parameter reaches DOShakePosition as the duration and the second as the
            // strength. For example, parameters 0.5 and 2 shake for 0.5 seconds at strength 2.
            // Missing parameters keep 1 and 3.
            if (action.parameters.Length > 0)
            {
                //Duration
                FormatUtils.TryGetFloat(action.parameters[0], 1f, out duration);
                //Strength
                if (action.parameters.Length > 1)
                {
                    FormatUtils.TryGetFloat(action.parameters[1], 3f, out strength);
                }
            }

            Camera.main.DOShakePosition(duration, strength);

            // The coroutine ends at once, so the typewriter does not wait for the shake to finish.
            yield break;
        }
    }
}
