using UnityEngine;

public class CloudSaveManager : ICloudSave<SavedProperties>
{
	public event CloudLoadingDone onCloudLoadingDone;

	public void TriggerCloudLoadingDoneEvent(LoadMessages errorMessage)
	{
		if (onCloudLoadingDone != null)
		{
			onCloudLoadingDone (errorMessage);
		}
	}

	/// <summary>
	/// Stores nothing, so CloudLoad reports ERROR and returns default(SavedProperties). Callers
	/// must cope with getting no saved data back.
	/// </summary>
	public void CloudSave(SavedProperties dataToSave)
	{
	}

	public SavedProperties CloudLoad()
	{
		TriggerCloudLoadingDoneEvent(LoadMessages.ERROR);
		return default(SavedProperties);
	}
}
