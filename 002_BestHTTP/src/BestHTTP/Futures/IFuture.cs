/*
 * Contract for an asynchronous result whose state is Pending, Processing, Success or Error, and
 * which exposes its value or its error. Each registration method returns the future itself, so
 * calls can be chained.
 */
using System;

namespace BestHTTP.Futures
{
    public enum FutureState
    {
        Pending,
        Processing,
        Success,
        Error,
    }

    public delegate void FutureCallback<T>(IFuture<T> future);
    public delegate void FutureErrorCallback(Exception error);
    public delegate void FutureValueCallback<T>(T value);

    public interface IFuture<T>
    {
        FutureState state { get; }
        T value { get; }
        Exception error { get; }

        IFuture<T> OnItem(FutureValueCallback<T> callback);
        IFuture<T> OnSuccess(FutureValueCallback<T> callback);
        IFuture<T> OnError(FutureErrorCallback callback);
        IFuture<T> OnComplete(FutureCallback<T> callback);
    }
}
