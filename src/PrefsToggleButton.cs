/*
 * Shows one of two widget groups according to a stored boolean preference and, when interactable,
 * flips that preference on click with a sound. Widgets refresh through the preference change
 * signal rather than from Toggle itself, so any other code that writes the same key also updates
 * the display.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PrefsToggleButton : MonoBehaviour
{
	public string key;

	public GameObject onWidgets;

	public GameObject offWidgets;

	[SerializeField]
	private SFXPreset _sfxPresetOn;

	[SerializeField]
	private SFXPreset _sfxPresetOff;

	[SerializeField]
	private bool _defaultValue;

	[SerializeField]
	private bool _interactable = true;

	private void Start()
	{
		if (_interactable)
		{
			// An existing EventTrigger is reused so its other entries keep working, and a click
			// entry is added to it.
			EventTrigger eventTrigger = GetComponent<EventTrigger>();
			if (eventTrigger == null)
			{
				eventTrigger = gameObject.AddComponent<EventTrigger>();
			}
			EventTrigger.TriggerEvent triggerEvent = new EventTrigger.TriggerEvent();
			triggerEvent.AddListener(delegate
			{
				Toggle();
			});
			EventTrigger.Entry entry = new EventTrigger.Entry
			{
				callback = triggerEvent,
				eventID = EventTriggerType.PointerClick
			};
			eventTrigger.triggers.Add(entry);
		}
		PrefsManager.AddChangedSignal(key, OnPrefValueChanged);
		UpdateWidgets();
	}

	private void UpdateWidgets()
	{
		bool isOn = PrefsManager.GetBool(key, _defaultValue);
		onWidgets.SetActive(isOn);
		offWidgets.SetActive(!isOn);
	}

	private void OnPrefValueChanged(string key)
	{
		UpdateWidgets();
	}

	public void Toggle()
	{
		// Reads with the same default as UpdateWidgets, so the first click flips whatever the
		// widgets currently show.
		bool isOn = !PrefsManager.GetBool(key, _defaultValue);
		PrefsManager.SetBool(key, isOn);
		SFXManager.PlaySFX(isOn ? _sfxPresetOn : _sfxPresetOff);
	}
}
