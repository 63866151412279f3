/*
 * Exercises PrefsToggleButton in a fresh scene per test. MakeButton builds the button object
 * inactive, sets its key, widgets, default, interactable flag and sound presets (private fields
 * through reflection), adds an SFXManager beside it, then activates it and runs a frame. Clicks go
 * straight through the EventTrigger, and results are read from PrefsManager, the widgets' active
 * state, and log lines captured from Application.logMessageReceived, where the played clip's name
 * is looked for.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PrefsToggleButtonTests
{
    /// <summary>
    /// xUnit makes a new test class instance per test, so each test's list starts empty.
    /// </summary>
    private readonly List<string> _log = new List<string>();

    private PrefsToggleButton MakeButton(string key, bool defaultValue, bool interactable, bool withTrigger)
    {
        EngineLoop.UnloadScene();
        Application.logMessageReceived += (condition, stackTrace, type) => _log.Add(condition);

        GameObject manager = new GameObject("SFX");
        manager.AddComponent<SFXManager>();

        GameObject buttonObject = new GameObject("Button");
        // Staying inactive delays Awake and OnEnable until the fields below are set.
        buttonObject.SetActive(false);
        if (withTrigger)
        {
            EventTrigger trigger = buttonObject.AddComponent<EventTrigger>();
            // This existing PointerDown entry lets a test check that the button adds its click
            // entry beside it rather than replacing it.
            trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
        }
        PrefsToggleButton button = buttonObject.AddComponent<PrefsToggleButton>();
        button.key = key;
        button.onWidgets = new GameObject("On");
        button.offWidgets = new GameObject("Off");
        Set(button, "_defaultValue", defaultValue);
        Set(button, "_interactable", interactable);
        Set(button, "_sfxPresetOn", MakePreset("ClickOn"));
        Set(button, "_sfxPresetOff", MakePreset("ClickOff"));
        buttonObject.SetActive(true);
        // Lets Start run, which shows the value and wires the click.
        EngineLoop.RunFrame();
        return button;
    }

    private static SFXPreset MakePreset(string clipName)
    {
        SFXPreset preset = ScriptableObject.CreateInstance<SFXPreset>();
        // 100 samples, 1 channel, 44100 Hz; the clip name is what the log checks look for.
        preset.clip = AudioClip.Create(clipName, 100, 1, 44100, false);
        return preset;
    }

    private static void Set(object target, string field, object value)
    {
        // A misspelled field name makes GetField return null, and SetValue then throws.
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    private static void Click(PrefsToggleButton button)
    {
        // Fires the trigger's PointerClick entries directly, without an EventSystem.
        button.GetComponent<EventTrigger>().OnPointerClick(new PointerEventData(null));
    }

    [Fact]
    public void StartShowsDefaultOrStoredValueAndAddsClickEntryBesideExistingOnes()
    {
        PrefsToggleButton button = MakeButton("start.default", true, true, true);
        Assert.True(button.onWidgets.activeSelf);
        Assert.False(button.offWidgets.activeSelf);
        List<EventTrigger.Entry> triggers = button.GetComponent<EventTrigger>().triggers;
        // The existing PointerDown entry stays first, and PointerClick follows it.
        Assert.Equal(new[] { EventTriggerType.PointerDown, EventTriggerType.PointerClick }, triggers.ConvertAll(e => e.eventID));

        // A stored false wins over the default of true.
        PrefsManager.SetBool("start.stored", false);
        button = MakeButton("start.stored", true, true, false);
        Assert.False(button.onWidgets.activeSelf);
        Assert.True(button.offWidgets.activeSelf);
        // Without a trigger, the button creates its own EventTrigger with only the click entry.
        Assert.Single(button.GetComponent<EventTrigger>().triggers);
    }

    [Fact]
    public void ClickFlipsValuePlaysItsSoundAndWidgetsFollow()
    {
        PrefsToggleButton button = MakeButton("click", false, true, false);

        Click(button);
        // The fallback passed to GetBool is the opposite of the expected value, so a missing key
        // fails.
        Assert.True(PrefsManager.GetBool("click", false));
        Assert.True(button.onWidgets.activeSelf);
        Assert.False(button.offWidgets.activeSelf);
        Assert.Contains(_log, line => line.Contains("'ClickOn'"));

        Click(button);
        Assert.False(PrefsManager.GetBool("click", true));
        Assert.False(button.onWidgets.activeSelf);
        Assert.True(button.offWidgets.activeSelf);
        Assert.Contains(_log, line => line.Contains("'ClickOff'"));
    }

    [Fact]
    public void SetBoolElsewhereUpdatesWidgets()
    {
        PrefsToggleButton button = MakeButton("elsewhere", false, true, false);
        // No frame is run, so the widgets follow the setting right away.
        PrefsManager.SetBool("elsewhere", true);
        Assert.True(button.onWidgets.activeSelf);
        Assert.False(button.offWidgets.activeSelf);
    }

    [Fact]
    public void ButtonNotInteractableAddsNoClickEntry()
    {
        PrefsToggleButton button = MakeButton("inert", false, false, false);
        // Not interactable means no EventTrigger is added, yet the widgets still show the default
        // false.
        Assert.Null(button.GetComponent<EventTrigger>());
        Assert.True(button.offWidgets.activeSelf);
    }
}
