/// <summary>
/// AutoReleasePool に登録して、まとめて解放できるオブジェクト
/// </summary>
public interface AutoReleasable
{
    void Release();
}
