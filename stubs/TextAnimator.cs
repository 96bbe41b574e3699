/*
 * Stand-in for Text Animator (Febucci.UI): TypewriterByCharacter shows a text on the
 * TextMeshProUGUI beside it without its tags and types it over scaled time. When typing reaches an
 * action tag such as <shakecamera=0.5,2>, it runs the ActionScriptableBase marked
 * [TagInfo("shakecamera")] with the tag's parameters and waits for that coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Febucci.UI.Core.Parsing;
using TMPro;
using UnityEngine;

namespace Febucci.UI.Core.Parsing
{
    /// <summary>
    /// The tag table is built once, on first use, by reflection. ShowText removes every tag that
    /// matches the pattern, known or not, but only known action tags become markers, each at its
    /// index in the shown text; Type runs a marker before the character at that index, waits
    /// waitForNormalChars after each character, and clears isShowingText only at the end. A new
    /// ShowText stops the typing in progress, including any action it is waiting on.
    /// </summary>
    public class ActionMarker
    {
        public string name;
        public string[] parameters;
    }
}

namespace Febucci.UI.Core
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TagInfoAttribute : Attribute
    {
        public readonly string TagID;
        public TagInfoAttribute(string tagID) => TagID = tagID;
    }

    public class TypingInfo
    {
    }

    public abstract class ActionScriptableBase : ScriptableObject
    {
        public abstract IEnumerator DoAction(ActionMarker action, TypewriterCore typewriter, TypingInfo typingInfo);
    }

    public static class FormatUtils
    {
        public static bool TryGetFloat(string value, float defaultValue, out float result)
        {
            if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result)) return true;
            result = defaultValue;
            return false;
        }
    }

    public abstract class TypewriterCore : MonoBehaviour
    {
        static Dictionary<string, Type> actions;
        public float waitForNormalChars = 0.03f;
        public bool isShowingText { get; private set; }

        // The action types of every loaded assembly built on this one, by tag.
        static Dictionary<string, Type> Actions => actions ??= AppDomain.CurrentDomain.GetAssemblies()
            .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(TypewriterCore).Assembly.GetName().Name))
            .SelectMany(a => a.GetTypes())
            .Where(t => t.IsSubclassOf(typeof(ActionScriptableBase)) && Attribute.IsDefined(t, typeof(TagInfoAttribute)))
            .ToDictionary(t => t.GetCustomAttributes(typeof(TagInfoAttribute), false).Cast<TagInfoAttribute>().First().TagID);

        public void ShowText(string text)
        {
            var shown = new StringBuilder();
            var markers = new List<(int index, ActionMarker marker)>();
            var last = 0;
            foreach (Match tag in Regex.Matches(text, "<([^<>=]*)=?([^<>]*)>"))
            {
                shown.Append(text, last, tag.Index - last);
                last = tag.Index + tag.Length;
                var parameters = tag.Groups[2].Value;
                if (Actions.ContainsKey(tag.Groups[1].Value))
                    markers.Add((shown.Length, new ActionMarker { name = tag.Groups[1].Value, parameters = parameters == "" ? new string[0] : parameters.Split(',') }));
            }
            shown.Append(text, last, text.Length - last);
            GetComponent<TextMeshProUGUI>().text = shown.ToString();
            StopAllCoroutines();
            isShowingText = true;
            StartCoroutine(Type(shown.Length, markers));
        }

        IEnumerator Type(int length, List<(int index, ActionMarker marker)> markers)
        {
            for (var i = 0; i <= length; i++)
            {
                foreach (var (_, marker) in markers.Where(m => m.index == i))
                {
                    var action = (ActionScriptableBase)ScriptableObject.CreateInstance(Actions[marker.name]);
                    yield return StartCoroutine(action.DoAction(marker, this, new TypingInfo()));
                }
                if (i < length) yield return new WaitForSeconds(waitForNormalChars);
            }
            isShowingText = false;
        }
    }
}

namespace Febucci.UI
{
    public class TypewriterByCharacter : Core.TypewriterCore
    {
    }
}
