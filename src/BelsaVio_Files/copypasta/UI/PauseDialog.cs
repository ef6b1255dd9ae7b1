using UnityEngine;


public enum PauseDialogAction
{
    None,
    ButtonContinueClicked,
    ButtonOptionsClicked,
    ButtonQuitClicked
}
