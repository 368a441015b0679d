/// <summary>
/// Load returns a T directly. onLoadingDone separately reports the load outcome as LoadMessages.
/// </summary>
public interface ISave<T>
{
    event LoadingDone onLoadingDone;
    void TriggerLoadingDoneEvent(LoadMessages errorMessage);

    void Save(T dataToSave);
    T Load();
}
