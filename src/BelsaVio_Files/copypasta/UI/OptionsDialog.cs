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
