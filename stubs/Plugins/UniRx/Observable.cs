// Stand-in for UniRx's Observable and ObservableExtensions operators (UniRx reactive extensions plug-in).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Only a handful of UniRx's operators are here, and none of them takes the scheduler or
    /// FrameCountType arguments that UniRx's overloads of Return and DelayFrame accept.
    /// </summary>
    public static class Observable
    {
        /// <summary>On subscription: the value, then completion.</summary>
        public static IObservable<T> Return<T>(T value)
        {
            return new AnonymousObservable<T>(observer =>
            {
                observer.OnNext(value);
                observer.OnCompleted();
                return Disposable.Empty;
            });
        }

        /// <summary>On subscription: Unit.Default, then completion.</summary>
        public static IObservable<Unit> ReturnUnit()
        {
            return Return(Unit.Default);
        }

        /// <summary>Hides the source's identity (a subject cannot be told anything through it).</summary>
        public static IObservable<T> AsObservable<T>(this System.IObservable<T> source)
        {
            return new AnonymousObservable<T>(observer => source.Subscribe(observer));
        }

        /// <summary>
        /// Each value of the source starts the observable the selector makes for it; their values are
        /// passed on. Completes when the source and every inner observable have completed.
        /// </summary>
        public static IObservable<TR> SelectMany<T, TR>(this System.IObservable<T> source, Func<T, System.IObservable<TR>> selector)
        {
            return new AnonymousObservable<TR>(observer =>
            {
                object gate = new object();
                int active = 1;
                bool stopped = false;
                List<IDisposable> subscriptions = new List<IDisposable>();
                Action completeOne = () =>
                {
                    lock (gate)
                    {
                        active--;
                        if (active > 0 || stopped)
                        {
                            return;
                        }
                        stopped = true;
                    }
                    observer.OnCompleted();
                };
                Action<Exception> fail = e =>
                {
                    lock (gate)
                    {
                        if (stopped)
                        {
                            return;
                        }
                        stopped = true;
                    }
                    observer.OnError(e);
                };
                subscriptions.Add(source.Subscribe(new AnonymousObserver<T>(
                    value =>
                    {
                        System.IObservable<TR> inner;
                        try
                        {
                            inner = selector(value);
                        }
                        catch (Exception e)
                        {
                            fail(e);
                            return;
                        }
                        lock (gate)
                        {
                            active++;
                        }
                        subscriptions.Add(inner.Subscribe(new AnonymousObserver<TR>(
                            innerValue =>
                            {
                                if (!stopped)
                                {
                                    observer.OnNext(innerValue);
                                }
                            },
                            fail,
                            completeOne)));
                    },
                    fail,
                    completeOne)));
                return Disposable.Create(() =>
                {
                    stopped = true;
                    foreach (IDisposable subscription in subscriptions.ToArray())
                    {
                        subscription.Dispose();
                    }
                });
            });
        }

        /// <summary>Passes on each notification of the source after the given number of frames.</summary>
        public static IObservable<T> DelayFrame<T>(this System.IObservable<T> source, int frameCount)
        {
            if (frameCount < 0)
            {
                throw new ArgumentOutOfRangeException("frameCount");
            }
            return new AnonymousObservable<T>(observer =>
            {
                bool disposed = false;
                IDisposable subscription = source.Subscribe(new AnonymousObserver<T>(
                    value => AfterFrames(frameCount, () =>
                    {
                        if (!disposed)
                        {
                            observer.OnNext(value);
                        }
                    }),
                    error => AfterFrames(frameCount, () =>
                    {
                        if (!disposed)
                        {
                            observer.OnError(error);
                        }
                    }),
                    () => AfterFrames(frameCount, () =>
                    {
                        if (!disposed)
                        {
                            observer.OnCompleted();
                        }
                    })));
                return Disposable.Create(() =>
                {
                    disposed = true;
                    subscription.Dispose();
                });
            });
        }

        // Runs the action at the start of the frame that is the given number of frames ahead.
        static void AfterFrames(int frames, Action action)
        {
            if (frames <= 0)
            {
                action();
                return;
            }
            EngineLoop.Post(() => AfterFrames(frames - 1, action));
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this System.IObservable<T> source)
        {
            return source.Subscribe(new AnonymousObserver<T>(value => { }, Rethrow, () => { }));
        }

        public static IDisposable Subscribe<T>(this System.IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, Rethrow, () => { }));
        }

        public static IDisposable Subscribe<T>(this System.IObservable<T> source, Action<T> onNext, Action<Exception> onError)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, onError, () => { }));
        }

        public static IDisposable Subscribe<T>(this System.IObservable<T> source, Action<T> onNext, Action onCompleted)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, Rethrow, onCompleted));
        }

        public static IDisposable Subscribe<T>(this System.IObservable<T> source, Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, onError, onCompleted));
        }

        static void Rethrow(Exception e)
        {
            throw e;
        }
    }

    // An observable whose subscription runs the given function.
    internal sealed class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;

        internal AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe)
        {
            this.subscribe = subscribe;
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException("observer");
            }
            return subscribe(observer) ?? Disposable.Empty;
        }
    }

    // An observer made of three delegates; it stops after an error or completion.
    internal sealed class AnonymousObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        readonly Action<Exception> onError;
        readonly Action onCompleted;
        bool isStopped;

        internal AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            this.onNext = onNext ?? (value => { });
            this.onError = onError ?? (e => { throw e; });
            this.onCompleted = onCompleted ?? (() => { });
        }

        public void OnNext(T value)
        {
            if (!isStopped)
            {
                onNext(value);
            }
        }

        public void OnError(Exception error)
        {
            if (isStopped)
            {
                return;
            }
            isStopped = true;
            onError(error);
        }

        public void OnCompleted()
        {
            if (isStopped)
            {
                return;
            }
            isStopped = true;
            onCompleted();
        }
    }

    internal static class Disposable
    {
        internal static readonly IDisposable Empty = new ActionDisposable(null);

        internal static IDisposable Create(Action dispose)
        {
            return new ActionDisposable(dispose);
        }

        sealed class ActionDisposable : IDisposable
        {
            Action dispose;

            internal ActionDisposable(Action dispose)
            {
                this.dispose = dispose;
            }

            public void Dispose()
            {
                Action action = dispose;
                dispose = null;
                if (action != null)
                {
                    action();
                }
            }
        }
    }
}
