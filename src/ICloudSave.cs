/// <summary>
/// Generic contract that saves and loads a T, with an event reporting load completion.
/// </summary>
public interface ICloudSave<T>
{
    event CloudLoadingDone onCloudLoadingDone;
    void TriggerCloudLoadingDoneEvent(LoadMessages errorMessage);

    void CloudSave(T dataToSave);
    T CloudLoad();
}
