/// <summary>
/// Callbacks for a video's lifecycle (complete, failed, closed, shown), each given an integer
/// argument.
/// </summary>
public interface ADCallback
{
    void onVideoComplete(int i);
    void onVideoFailed(int i);
    void onVideoClose(int i);
    void onVideoShow(int i);
}
