// The options dialog (main menu and pause menu): edits the user Settings through its sliders, lists and toggle; OK saves, Cancel restores
using UnityEngine;


public enum OptionsDialogAction
{
    None,
    ButtonOkClicked,
    ButtonCancelClicked
}

public enum Language
{
    German,
    English,
    French,
    Italian,
    Spanish,
    Turkish,
    Portuguese,
    Hungarian,
    Polish,
    Russian
}

public enum DifficultyLevel
{
    Easy,
    Normal,
    Hard
}


public class OptionsDialog : MonoBehaviour
{
	/// <summary>
	/// The sensitivity slider's 0..1 maps linearly onto factors 1..7; e.g. factor 4 shows as 0.5,
	/// and slider 0.25 stores 2.5.
	/// </summary>
	private const float MOUSE_SENSITIVITY_MIN = 1.0f;
	private const float MOUSE_SENSITIVITY_MAX = 7.0f;

	/// <summary>
	/// Last button pressed; owners poll it with GetAction and clear it with ConsumeAction, and
	/// while it is set Update stops copying the widgets into Settings.
	/// </summary>
	private OptionsDialogAction m_action;

	private UISlider m_sliderBrightness;
	private UISlider m_sliderVolume;
	private UISlider m_sliderMouseSensitivity;
	private UIPopupList m_popupListLanguage;
	private UIPopupList m_popupListSpeakerMode;
	private UIPopupList m_popupListGraphicsQuality;
	private UIPopupList m_popupListShadowQuality;
	private UIPopupList m_popupListObjectDetail;
	private UIPopupList m_popupListReflectionsQuality;
	private UIToggle m_toggleInvertMouse;

	// Settings as they were when the dialog opened (Cancel goes back to them)
	private float m_brightness;
	private float m_userVolume;
	private float m_mouseSensitivityFactor;
	private bool m_invertMouseAxis;
	private Language m_language;
	private SpeakerType m_audioSpeakerMode;
	private GraphicsQuality m_graphicsQuality;
	private ShadowQuality m_shadowQuality;
	private ObjectDetail m_objectDetail;
	private ReflectionsQuality m_reflectionsQuality;


	/// <summary>
	/// Returns true while an action waits; the action is written out either way.
	/// </summary>
	public bool GetAction(out OptionsDialogAction action)
	{
		action = m_action;

		return action != OptionsDialogAction.None;
	}


	public void ConsumeAction()
	{
		m_action = OptionsDialogAction.None;
	}


	void Awake()
	{
		// Each named child must exist with the right component, otherwise the lookup chain throws.
		m_sliderBrightness = transform.Find("SliderBrightness").GetComponent<UISlider>();
		m_sliderVolume = transform.Find("SliderVolume").GetComponent<UISlider>();
		m_sliderMouseSensitivity = transform.Find("SliderMouseSensitivity").GetComponent<UISlider>();
		m_popupListLanguage = transform.Find("PopupListLanguage").GetComponent<UIPopupList>();
		m_popupListSpeakerMode = transform.Find("PopupListSpeakerMode").GetComponent<UIPopupList>();
		m_popupListGraphicsQuality = transform.Find("PopupListGraphicsQuality").GetComponent<UIPopupList>();
		m_popupListShadowQuality = transform.Find("PopupListShadowQuality").GetComponent<UIPopupList>();
		m_popupListObjectDetail = transform.Find("PopupListObjectDetail").GetComponent<UIPopupList>();
		m_popupListReflectionsQuality = transform.Find("PopupListReflectionsQuality").GetComponent<UIPopupList>();
		m_toggleInvertMouse = transform.Find("ToggleInvertMouse").GetComponent<UIToggle>();

		// Every list offers the names of its setting's values, in the order of the enum
		SetItems(m_popupListLanguage, typeof(Language));
		SetItems(m_popupListSpeakerMode, typeof(SpeakerType));
		SetItems(m_popupListGraphicsQuality, typeof(GraphicsQuality));
		SetItems(m_popupListShadowQuality, typeof(ShadowQuality));
		SetItems(m_popupListObjectDetail, typeof(ObjectDetail));
		SetItems(m_popupListReflectionsQuality, typeof(ReflectionsQuality));
	}


	void OnEnable()
	{
		// The snapshot is taken before the widgets are filled, so Cancel and closing restore the
		// values from opening time. Popup values are enum names, matching the items SetItems
		// added.
		m_action = OptionsDialogAction.None;

		StoreSettings();

		m_sliderBrightness.value = Settings.brightness;
		m_sliderVolume.value = Settings.userVolume;
		// InverseLerp clamps, so a stored factor outside 1..7 shows at a slider end.
		m_sliderMouseSensitivity.value = Mathf.InverseLerp(MOUSE_SENSITIVITY_MIN, MOUSE_SENSITIVITY_MAX, Settings.mouseSensitivityFactor);
		m_toggleInvertMouse.value = Settings.invertMouseAxis;
		m_popupListLanguage.value = Settings.language.ToString();
		m_popupListSpeakerMode.value = Settings.audioSpeakerMode.ToString();
		m_popupListGraphicsQuality.value = Settings.graphicsQuality.ToString();
		m_popupListShadowQuality.value = Settings.shadowQuality.ToString();
		m_popupListObjectDetail.value = Settings.objectDetail.ToString();
		m_popupListReflectionsQuality.value = Settings.reflectionsQuality.ToString();
	}


	// Closed without OK (Cancel, or the pause key leaving the pause menu): the settings go back
	void OnDisable()
	{
		RestoreSettings();
	}


	// The menus preview the settings while the dialog is open (brightness, music volume, quality warning)
	void Update()
	{
		// Once OK or Cancel has set an action, the widgets no longer overwrite what those handlers
		// saved or restored.
		if (m_action == OptionsDialogAction.None)
		{
			ApplyWidgets();
		}
	}


	/// <summary>
	/// Live copy of every widget into Settings. A popup's position in its items is cast straight to
	/// the enum, which holds because SetItems filled the items in enum order from 0; e.g. "French"
	/// at index 2 becomes Language.French. A value not among the items gives -1 and leaves that
	/// setting as it was.
	/// </summary>
	void ApplyWidgets()
	{
		Settings.brightness = m_sliderBrightness.value;
		Settings.userVolume = m_sliderVolume.value;
		Settings.mouseSensitivityFactor = Mathf.Lerp(MOUSE_SENSITIVITY_MIN, MOUSE_SENSITIVITY_MAX, m_sliderMouseSensitivity.value);
		Settings.invertMouseAxis = m_toggleInvertMouse.value;

		int index;

		index = m_popupListLanguage.items.IndexOf(m_popupListLanguage.value);
		if (index != -1) Settings.language = (Language) index;

		index = m_popupListSpeakerMode.items.IndexOf(m_popupListSpeakerMode.value);
		if (index != -1) Settings.audioSpeakerMode = (SpeakerType) index;

		index = m_popupListGraphicsQuality.items.IndexOf(m_popupListGraphicsQuality.value);
		if (index != -1) Settings.graphicsQuality = (GraphicsQuality) index;

		index = m_popupListShadowQuality.items.IndexOf(m_popupListShadowQuality.value);
		if (index != -1) Settings.shadowQuality = (ShadowQuality) index;

		index = m_popupListObjectDetail.items.IndexOf(m_popupListObjectDetail.value);
		if (index != -1) Settings.objectDetail = (ObjectDetail) index;

		index = m_popupListReflectionsQuality.items.IndexOf(m_popupListReflectionsQuality.value);
		if (index != -1) Settings.reflectionsQuality = (ReflectionsQuality) index;
	}


	/// <summary>
	/// Snapshot that RestoreSettings writes back.
	/// </summary>
	void StoreSettings()
	{
		m_brightness = Settings.brightness;
		m_userVolume = Settings.userVolume;
		m_mouseSensitivityFactor = Settings.mouseSensitivityFactor;
		m_invertMouseAxis = Settings.invertMouseAxis;
		m_language = Settings.language;
		m_audioSpeakerMode = Settings.audioSpeakerMode;
		m_graphicsQuality = Settings.graphicsQuality;
		m_shadowQuality = Settings.shadowQuality;
		m_objectDetail = Settings.objectDetail;
		m_reflectionsQuality = Settings.reflectionsQuality;
	}


	/// <summary>
	/// Called from Cancel and from OnDisable; after OK the snapshot already holds the saved values,
	/// so closing keeps them.
	/// </summary>
	void RestoreSettings()
	{
		Settings.brightness = m_brightness;
		Settings.userVolume = m_userVolume;
		Settings.mouseSensitivityFactor = m_mouseSensitivityFactor;
		Settings.invertMouseAxis = m_invertMouseAxis;
		Settings.language = m_language;
		Settings.audioSpeakerMode = m_audioSpeakerMode;
		Settings.graphicsQuality = m_graphicsQuality;
		Settings.shadowQuality = m_shadowQuality;
		Settings.objectDetail = m_objectDetail;
		Settings.reflectionsQuality = m_reflectionsQuality;
	}


	/// <summary>
	/// Clears first so repeated calls do not duplicate entries; Enum.GetNames yields the names in
	/// order of their values.
	/// </summary>
	static void SetItems(UIPopupList popupList, System.Type enumType)
	{
		popupList.items.Clear();
		popupList.items.AddRange(System.Enum.GetNames(enumType));
	}


	public void OnButtonOkClicked()
	{
		// Takes this frame's widget values before saving, since Update may not have run since the
		// last change.
		ApplyWidgets();

		Settings.SetLanguage(Settings.language);
		Settings.Save();

		// The saved settings are the ones to keep when the dialog closes
		StoreSettings();

		m_action = OptionsDialogAction.ButtonOkClicked;
	}


	public void OnButtonCancelClicked()
	{
		// Restores at once; the action set next keeps Update from reapplying the widgets.
		RestoreSettings();

		m_action = OptionsDialogAction.ButtonCancelClicked;
	}
}
