/*
 * Runs an overlay pause menu as a small state machine driven from Update. Each frame it asks the
 * active dialog for a pending button action, consumes it, and switches which NGUI panel is shown.
 * Every enable resets the exit code and reopens the pause panel, while the panel and dialog
 * lookups run only on the first enable. Continue or Quit hides the pause panel, sets the exit code
 * and moves to Done. Callers poll GetExitCode to learn why the menu finished.
 */
using UnityEngine;

/// <summary>
/// A dialog panel that will be overlayed over gameplay.
/// 
/// It can return a exit code to indicate why it exited.
/// </summary>
public class IngameMenu : MonoBehaviour {
    #region Fields
    /// <summary>
    /// None means the menu is still open; GetExitCode reports only Quit or Continue.
    /// </summary>
    public enum ExitCode {
        None, Quit, Continue
    }

    private enum State {
        Pause, Options, Done
    }

    /// <summary>
    /// Done has no case in Update, so the menu sits idle there until it is disabled and enabled
    /// again.
    /// </summary>
    private State m_state;

    private ExitCode m_exitCode;

    private UIPanel m_uiPanelPauseDialog;
    private UIPanel m_uiPanelOptionsDialog;

    private PauseDialog m_pauseDialog;
    private OptionsDialog m_optionsDialog;

    private UILabel warningQuality;
    
    /// <summary>
    /// OnEnable runs on every activation, so this flag keeps the hierarchy lookups to the first
    /// one.
    /// </summary>
    private bool m_initialized;
    #endregion

    #region Methods
    /// <summary>
    /// Gets the exit code if the user exited the dialog.
    /// 
    /// This should be checked duing update()
    /// </summary>
    /// <param name="exitCode"></param>
    /// <returns></returns>
    public bool GetExitCode(out ExitCode exitCode) {
        exitCode = m_exitCode;

        // The out value is written even when the result is false, in which case it is None.
        return exitCode != ExitCode.None ? true : false;
    }

    private void OnEnable() {
        // Cleared on each enable so a Quit or Continue from the last time the menu was open is not
        // reported again.
        m_exitCode = ExitCode.None;

        if(!m_initialized) {
            Transform anchorCenter = transform.Find("AnchorCenter");

            // Warning quality reference
            warningQuality = anchorCenter.Find("PanelOptionsDialog/WarningQuality").GetComponent<UILabel>();
            // Hidden here and then driven each frame while the options panel is open.
            warningQuality.enabled = false;

            // Pause menu components
            m_uiPanelPauseDialog = anchorCenter.Find("PanelPauseDialog").GetComponent<UIPanel>();
            m_pauseDialog = m_uiPanelPauseDialog.GetComponent<PauseDialog>();

            // Options menu components
            m_uiPanelOptionsDialog = anchorCenter.Find("PanelOptionsDialog").GetComponent<UIPanel>();
            m_optionsDialog = m_uiPanelOptionsDialog.GetComponent<OptionsDialog>();

            m_initialized = true;
        }

        NGUITools.SetActive(m_uiPanelPauseDialog.gameObject, true);
        NGUITools.SetActive(m_uiPanelOptionsDialog.gameObject, false);

        // Start main menu
        m_state = State.Pause;
    }

    private void Update()
    {
        switch (m_state)
        {

            case State.Pause:

                PauseDialogAction pauseAction;

                if (m_pauseDialog.GetAction(out pauseAction))
                {

                    // Consumed before the branches, so an action matching none of them is still
                    // cleared.
                    m_pauseDialog.ConsumeAction();

                    if (pauseAction == PauseDialogAction.ButtonContinueClicked)
                    {

                        // Only the panel is hidden; this component stays enabled, and the caller
                        // acts on the exit code.
                        NGUITools.SetActive(m_uiPanelPauseDialog.gameObject, false);
                        m_exitCode = ExitCode.Continue;
                        m_state = State.Done;
                        

                    }

                    else if (pauseAction == PauseDialogAction.ButtonOptionsClicked)
                    {

                        NGUITools.SetActive(m_uiPanelPauseDialog.gameObject, false);
                        NGUITools.SetActive(m_uiPanelOptionsDialog.gameObject, true);
                        m_state = State.Options;

                    }

                    else if (pauseAction == PauseDialogAction.ButtonQuitClicked)
                    {

                        NGUITools.SetActive(m_uiPanelPauseDialog.gameObject, false);
                        m_exitCode = ExitCode.Quit;
                        m_state = State.Done;

                    }

                }
                
                break;

            case State.Options:

                OptionsDialogAction optionsAction;

                if (m_optionsDialog.GetAction(out optionsAction))
                {

                    m_optionsDialog.ConsumeAction();

                    // OK and Cancel make the same panel switch back to pause here.
                    if (optionsAction == OptionsDialogAction.ButtonOkClicked)
                    {

                        NGUITools.SetActive(m_uiPanelOptionsDialog.gameObject, false);
                        NGUITools.SetActive(m_uiPanelPauseDialog.gameObject, true);

                        m_state = State.Pause;

                    }
                    else if (optionsAction == OptionsDialogAction.ButtonCancelClicked)
                    {

                        NGUITools.SetActive(m_uiPanelOptionsDialog.gameObject, false);
                        NGUITools.SetActive(m_uiPanelPauseDialog.gameObject, true);

                        m_state = State.Pause;

                    }

                }

                // Show warning label if quality is high
                if (Settings.graphicsQuality == GraphicsQuality.High) {
                    warningQuality.enabled = true;
                } else {
                    warningQuality.enabled = false;
                }

                break;

        }
    }

    #endregion
}
