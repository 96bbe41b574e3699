/*
 * Asset pairing a text and a list of actions with each toggle state; ToggleController shows the
 * text and invokes the actions when its state changes.
 */
using System.Collections.Generic;
using GGJ;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu(fileName = "ToggleConfig", menuName = "ScriptableObject/ToggleConfig")]
public class ToggleConfig : SerializedScriptableObject
{
    [SerializeField]
    public string TextOnOpen;
    
    [SerializeField]
    public string TextOnClose;

    public List<ActionBase> ActionOnOpen = new List<ActionBase>();
    
    public List<ActionBase> ActionOnClose = new List<ActionBase>();
    
}
