/// <summary>
/// Handler for GenericCar.onNextTutorial. It receives the tutorial popup to open.
/// </summary>
public delegate void NextTutorial(PopupNames popup);
