/// <summary>
/// Popups loaded as "Popups/" + name; the instance is named after the value.
/// </summary>
public enum PopupNames
{
    Settings_Popup,
    ExitConfirmation_Popup,
    ResetConfirmation_Popup,
    NoMoneyGarage_Popup,
    BuyConfirmationPopup,
    Pause_Popup,
    LevelCompleted_Popup,
    LevelFailed_Popup,
    GameCompleted_Popup,
    TutorialFire_Popup,
    TutorialTilt_Popup,
    TutorialStars_Popup,
    Rate_Popup
}
