/// <summary>
/// Handler for ISave.onLoadingDone. errorMessage reports how the local load ended.
/// </summary>
public delegate void LoadingDone(LoadMessages errorMessage);
