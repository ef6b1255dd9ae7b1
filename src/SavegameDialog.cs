// The load game dialog of the main menu: a list of the chapters that have a savegame, OK and Cancel buttons
using System.Collections.Generic;
using UnityEngine;


public enum SavegameDialogAction
{
    None,
    ButtonOkClicked,
    ButtonCancelClicked
}

public enum VocalLanguage
{
    German,
    English,
    French
}


public class SavegameDialog : MonoBehaviour
{
	private SavegameDialogAction m_action;

	private UIPopupList m_popupListSlot;

	// Savegame index of each entry of the list
	private List<int> m_slotIndex = new List<int>();


	public bool GetAction(out SavegameDialogAction action)
	{
		action = m_action;

		return action != SavegameDialogAction.None;
	}


	public void ConsumeAction()
	{
		m_action = SavegameDialogAction.None;
	}


	public int GetSelectedSlot()
	{
		int index = m_popupListSlot.items.IndexOf(m_popupListSlot.value);

		if (index == -1)
			return -1;

		return m_slotIndex[index];
	}


	void Awake()
	{
		m_popupListSlot = transform.Find("PopupListSlot").GetComponent<UIPopupList>();
	}


	// One entry per saved chapter, titled as the chapter's start text; the latest chapter is chosen
	void OnEnable()
	{
		m_action = SavegameDialogAction.None;

		m_popupListSlot.items.Clear();
		m_slotIndex.Clear();

		for (int i = 0; i < Savegames.NUM_SAVEGAMES; i++)
		{
			if (Savegames.Exists(i))
			{
				m_popupListSlot.items.Add(Localization.Get("ID_GAMETIME_" + (i + 1).ToString("00")));
				m_slotIndex.Add(i);
			}
		}

		if (m_slotIndex.Count > 0)
			m_popupListSlot.value = m_popupListSlot.items[m_slotIndex.Count - 1];
		else
			m_popupListSlot.value = null;
	}


	public void OnButtonOkClicked()
	{
		m_action = SavegameDialogAction.ButtonOkClicked;
	}


	public void OnButtonCancelClicked()
	{
		m_action = SavegameDialogAction.ButtonCancelClicked;
	}
}
