/*
 * Runs a response-returning service call on a separate task and blocks the caller until it
 * finishes, so callers get the result synchronously. An optional token lets the wait be cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Telmelia.Lk.Api.Service.MC.Responses;

namespace Telmelia.Lk.Api.Core
{
    public class AsyncServiceCall
    {
        public T WrapAsync<T>(Func<T> reactor) where T : BaseResponse
        {
            // A source created with an infinite delay never cancels on its own, so this overload
            // waits until the reactor returns.
            return WrapAsync(reactor, new CancellationTokenSource(Timeout.InfiniteTimeSpan).Token);
        }

        public T WrapAsync<T>(Func<T> reactor, CancellationToken token) where T : BaseResponse
        {
            if (reactor == null)
            {
                throw new ArgumentNullException("reactor");
            }

            // LongRunning hints to the default scheduler that the delegate may block for a long
            // time.
            Task<T> task = Task<T>.Factory.StartNew(() =>
            {
                try
                {
                    return reactor();
                }
                catch (Exception ex)
                {
                    // Inner exception will get lost and contains detailed information
                    throw ex;
                }
            }, token, TaskCreationOptions.LongRunning, TaskScheduler.Default);

            // Cancelling the token ends the wait with an OperationCanceledException; a reactor
            // exception surfaces here wrapped in an AggregateException.
            task.Wait(token);
            // Result is read only for a task that ran to completion.
            if (task.Status != TaskStatus.RanToCompletion)
            {
                throw new Exception("could not wrap call!");
            }

            return task.Result;
        }
    }
}
