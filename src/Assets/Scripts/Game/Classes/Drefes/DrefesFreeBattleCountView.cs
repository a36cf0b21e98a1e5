/// <summary>
/// Shows the sprite "text_lpnumN" for counts 1 to 5 and hides the sprite for any other count,
/// including zero.
/// </summary>
public class DrefesFreeBattleCountView : UnityEngine.MonoBehaviour
{
    [UnityEngine.SerializeField]
    private UISprite count;

    public void Initialize(int count)
    {
        if (count > 0 && count <= 5)
        {
            GameKit.UIUtil.TrySetActive(this.count, true);
            this.count.spriteName = string.Format("text_lpnum{0}", count);
        }
        else
        {
            GameKit.UIUtil.TrySetActive(this.count, false);
        }
    }
}
