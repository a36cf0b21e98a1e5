/// <summary>
/// An empty subclass of TweenView that DialogView derives from.
/// </summary>
public class ModalView : TweenView
{
}
