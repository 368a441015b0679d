/// <summary>
/// Handler for ILoader.onInterfaceWasLoaded. It receives the screen that finished loading.
/// </summary>
public delegate void InterfaceWasLoaded(ScreenNames screen);
