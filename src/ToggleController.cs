/*
 * Drives a UI toggle that shows the configured text and runs the configured actions for its
 * current state, and links it to other toggles. A left click flips, opens or closes the
 * click-linked toggles, and any state change then flips or forces the state-linked ones. Setting
 * toggle.isOn raises onValueChanged, which calls OnStateChange on the target, so changes cascade.
 * A visited set, shared through the static changing field during one cascade, lets each active
 * toggle change once and stops loops.
 */
using System;
using System.Collections.Generic;
using GGJ;
using Febucci.UI;
using UnityEngine;
using Sirenix.OdinInspector;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class ToggleController : SerializedMonoBehaviour, IPointerClickHandler
{
    #region ID
    [SerializeField]
    public ToggleConfig config;

    [SerializeField]
    public string ToggleID;

    [SerializeField]
    public bool InitState;

    [SerializeField]
    public Toggle toggle;

    [SerializeField] 
    public TextMeshProUGUI textMeshPro;
    #endregion

    [SerializeField]
    public Image select;

    [SerializeField] 
    public Animator Warning; 
    #region Bind
    [SerializeField,Tooltip("点击时 同时会反转状态的Toggle")]
    public List<ToggleController> ClickBindToggles = new List<ToggleController>();

    [SerializeField, Tooltip("点击时 会强制此项设为True")]
    public List<ToggleController> ClickToOpenToggles = new List<ToggleController>();
    
    [SerializeField, Tooltip("点击时 会强制此项设为True")]
    public List<ToggleController> ClickToCloseToggles = new List<ToggleController>();

    [SerializeField, Tooltip("状态改变时 同时会反转状态的Toggle")]
    public List<ToggleController> StateBindToggles = new List<ToggleController>();

    [SerializeField, Tooltip("状态改变时 强制状态相同")]
    public List<ToggleController> ForceSame = new List<ToggleController>();

    [SerializeField, Tooltip("状态改变时 强制状态相反")]
    public List<ToggleController> ForceDiffent = new List<ToggleController>();

    public delegate void OnClickDelegate();

    public event OnClickDelegate OnClick;

    // The toggles reached by the state change in progress, so that bound toggles change once each
    static HashSet<ToggleController> changing;
    #endregion
    
    void Start()
    {
        toggle.isOn = InitState;
        toggle.onValueChanged.AddListener(OnStateChange);

        // Setting isOn above happens before the listener is added, and raises nothing if the value
        // is unchanged, so the event is raised by hand to apply the initial text and actions.
        toggle.onValueChanged.Invoke(InitState);
        GetComponentInChildren<TypewriterByCharacter>().ShowText(textMeshPro.text);
        Warning.SetTrigger("Play");
        AudioManager.PlayShowToggleSound();
    }
    #region Func
    public void OnClickSuccess()
    {
        OnClick?.Invoke();


        // The clicked toggle is marked visited so that links pointing back to it do not change it.
        var visited = new HashSet<ToggleController>() { this };
        
        foreach(var t in ClickBindToggles){
            t.FlipState(visited);
        }

        foreach(var t in ClickToOpenToggles){
            t.SetState(true,visited);
        }

        foreach(var t in ClickToCloseToggles){
            t.SetState(false,visited);
        }
        AudioManager.PlayToggleSound(toggle.isOn);
    }

    public void OnStateChange(bool currentState){
        var text = currentState ? config.TextOnOpen : config.TextOnClose;
        var actions = currentState ? config.ActionOnOpen : config.ActionOnClose;
        
        textMeshPro.text = text; 
        
        foreach(var action in actions)
            action.Invoke();
        
        // Only the outermost call creates the set; nested calls raised by bound toggles reuse it,
        // and restoring outer at the end clears it once the cascade is done.
        var outer = changing;
        var visited = changing = outer ?? new HashSet<ToggleController>();
        visited.Add(this);
        
        foreach (var t in StateBindToggles)
        {
            t.FlipState(visited);
        }
        
        foreach (var t in ForceSame)
        {
            t.SetState(currentState,visited);
        }

        foreach (var t in ForceDiffent)
        {
            t.SetState(!currentState,visited);
        }
        changing = outer;
    }

    public void FlipState(HashSet<ToggleController> visited){
        // A visited toggle is skipped only while its GameObject is active; an inactive one is
        // changed again.
        if(visited.Contains(this) && gameObject.activeSelf )return;
        visited.Add(this);
        toggle.isOn = !toggle.isOn;
    }

    public void SetState(bool state, HashSet<ToggleController> visited)
    {
        if(visited.Contains(this) && gameObject.activeSelf)return;
        visited.Add(this);
        toggle.isOn = state; 
    }
    #endregion

    #region IPointerClick
    public void OnPointerClick(PointerEventData eventData)
    {
        // Right and middle clicks are ignored.
        if (eventData.button != PointerEventData.InputButton.Left)
            return;
        if (toggle.isActiveAndEnabled && toggle.IsInteractable())
        {
            OnClickSuccess();
        }
    }
    # endregion 
}
