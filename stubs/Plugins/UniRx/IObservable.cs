// Stand-in for UniRx's own IObservable<T> interface (UniRx reactive extensions plug-in).
namespace UniRx
{
    /// <summary>UniRx's observable; it is a System.IObservable&lt;T&gt;, so both kinds mix in one chain.</summary>
    public interface IObservable<out T> : System.IObservable<T>
    {
    }
}
