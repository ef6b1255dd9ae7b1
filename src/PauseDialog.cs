// The pause dialog of the in-game menu: Continue, Options and Quit buttons
using UnityEngine;


public enum PauseDialogAction
{
    None,
    ButtonContinueClicked,
    ButtonOptionsClicked,
    ButtonQuitClicked
}


public class PauseDialog : MonoBehaviour
{
	/// <summary>
	/// Last button pressed, kept until the owner calls ConsumeAction; a later click overwrites one
	/// not yet consumed.
	/// </summary>
	private PauseDialogAction m_action;


	/// <summary>
	/// Returns true while a click waits to be handled.
	/// </summary>
	public bool GetAction(out PauseDialogAction action)
	{
		action = m_action;

		return action != PauseDialogAction.None;
	}


	public void ConsumeAction()
	{
		m_action = PauseDialogAction.None;
	}


	/// <summary>
	/// Reopening drops any action left unconsumed from the previous showing.
	/// </summary>
	void OnEnable()
	{
		m_action = PauseDialogAction.None;
	}


	public void OnButtonContinueClicked()
	{
		m_action = PauseDialogAction.ButtonContinueClicked;
	}


	public void OnButtonOptionsClicked()
	{
		m_action = PauseDialogAction.ButtonOptionsClicked;
	}


	public void OnButtonQuitClicked()
	{
		m_action = PauseDialogAction.ButtonQuitClicked;
	}
}
