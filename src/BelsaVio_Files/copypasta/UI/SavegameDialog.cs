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
