// Stand-in for UniRx's Subject<T> and AsyncSubject<T> (UniRx reactive extensions plug-in).
using System;
using System.Collections.Generic;

namespace UniRx
{
    /// <summary>Passes every notification on to the observers subscribed at that moment.</summary>
    public class Subject<T> : IObserver<T>, IObservable<T>
    {
        /// <summary>
        /// Unlike UniRx's Subject, this stub takes no lock around this list when subscribing,
        /// completing or failing, so calls from several threads are not serialized.
        /// </summary>
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        bool isStopped;
        Exception error;

        public void OnNext(T value)
        {
            if (isStopped)
            {
                return;
            }
            foreach (IObserver<T> observer in observers.ToArray())
            {
                observer.OnNext(value);
            }
        }

        public void OnError(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (isStopped)
            {
                return;
            }
            isStopped = true;
            error = exception;
            IObserver<T>[] current = observers.ToArray();
            observers.Clear();
            foreach (IObserver<T> observer in current)
            {
                observer.OnError(exception);
            }
        }

        public void OnCompleted()
        {
            if (isStopped)
            {
                return;
            }
            isStopped = true;
            IObserver<T>[] current = observers.ToArray();
            observers.Clear();
            foreach (IObserver<T> observer in current)
            {
                observer.OnCompleted();
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException("observer");
            }
            if (isStopped)
            {
                if (error != null)
                {
                    observer.OnError(error);
                }
                else
                {
                    observer.OnCompleted();
                }
                return Disposable.Empty;
            }
            observers.Add(observer);
            return Disposable.Create(() => observers.Remove(observer));
        }
    }

    /// <summary>
    /// Remembers the last value it is told and publishes it, then completion, when it completes;
    /// observers subscribing after that get the same at once.
    /// </summary>
    public class AsyncSubject<T> : IObserver<T>, IObservable<T>
    {
        /// <summary>
        /// As in Subject above, no lock guards this state here, unlike UniRx's AsyncSubject.
        /// </summary>
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        bool isStopped;
        bool hasValue;
        T lastValue;
        Exception error;

        public void OnNext(T value)
        {
            if (isStopped)
            {
                return;
            }
            hasValue = true;
            lastValue = value;
        }

        public void OnError(Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            if (isStopped)
            {
                return;
            }
            isStopped = true;
            error = exception;
            IObserver<T>[] current = observers.ToArray();
            observers.Clear();
            foreach (IObserver<T> observer in current)
            {
                observer.OnError(exception);
            }
        }

        public void OnCompleted()
        {
            if (isStopped)
            {
                return;
            }
            isStopped = true;
            IObserver<T>[] current = observers.ToArray();
            observers.Clear();
            foreach (IObserver<T> observer in current)
            {
                Publish(observer);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (observer == null)
            {
                throw new ArgumentNullException("observer");
            }
            if (isStopped)
            {
                Publish(observer);
                return Disposable.Empty;
            }
            observers.Add(observer);
            return Disposable.Create(() => observers.Remove(observer));
        }

        void Publish(IObserver<T> observer)
        {
            if (error != null)
            {
                observer.OnError(error);
                return;
            }
            if (hasValue)
            {
                observer.OnNext(lastValue);
            }
            observer.OnCompleted();
        }
    }
}
