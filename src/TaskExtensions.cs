/*
 * Gives the caller a task that ends either when the token is cancelled or with the source task's
 * own result, fault or cancellation, whichever comes first. The source task itself keeps running.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace MSProjectCore
{
    public static class TaskExtensions
    {
        public static Task<T> AsCancellable<T>(this Task<T> task, CancellationToken token)
        {
            if(!token.CanBeCanceled)
            {
                // A token that can never be cancelled needs no wrapper.
                return task;
            }

            var tcs = new TaskCompletionSource<T>();
            var registration = token.Register(() => tcs.TrySetCanceled(token));

            task.ContinueWith(t =>
            {
                // The registration is released once the source finishes. The TrySet calls make
                // whichever outcome arrives second a no-op.
                registration.Dispose();
                if (task.IsCanceled)
                {
                    tcs.TrySetCanceled();
                }
                else if (task.IsFaulted)
                {
                    tcs.TrySetException(t.Exception.InnerExceptions);
                }
                else
                {
                    tcs.TrySetResult(t.Result);
                }
            }, CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);

            return tcs.Task;
        }
    }
}
