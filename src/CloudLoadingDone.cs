/// <summary>
/// Handler type for ICloudSave's onCloudLoadingDone event, carrying a LoadMessages result.
/// </summary>
public delegate void CloudLoadingDone(LoadMessages errorMessage);
