using System;
using System.Threading.Tasks;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Runs an asynchronous call again until it succeeds: up to retryCount tries, delayMillis
    /// apart, with onRetry run before each new try. A call that throws, or a bool call that answers
    /// false, has failed. When every try fails, the last exception is thrown again (a
    /// TimeoutException for a bool call that kept answering false), or, with throwOnFailure false,
    /// the default result comes back.
    /// </summary>
    public static class RetryHelper
    {
        public static async Task InvokeAsync(Func<Task> action, Action onRetry, int retryCount, int delayMillis, bool throwOnFailure = true)
        {
            await InvokeAsync(async () => { await action(); return true; }, onRetry, retryCount, delayMillis, throwOnFailure);
        }

        public static async Task<T> InvokeAsync<T>(Func<Task<T>> func, Action onRetry, int retryCount, int delayMillis, bool throwOnFailure = true)
        {
            return await TryInvokeAsync(func, _ => true, onRetry, retryCount, delayMillis, throwOnFailure);
        }

        public static async Task<bool> InvokeAsync(Func<Task<bool>> func, Action onRetry, int retryCount, int delayMillis, bool throwOnFailure = true)
        {
            return await TryInvokeAsync(func, result => result, onRetry, retryCount, delayMillis, throwOnFailure);
        }

        private static async Task<T> TryInvokeAsync<T>(Func<Task<T>> func, Func<T, bool> succeeded, Action onRetry, int retryCount, int delayMillis, bool throwOnFailure)
        {
            Exception last = null;
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    T result = await func();
                    if (succeeded(result))
                        return result;
                    last = null;
                }
                catch (Exception e)
                {
                    last = e;
                }

                if (attempt >= retryCount)
                    break;
                await Task.Delay(delayMillis);
                onRetry?.Invoke();
            }

            if (throwOnFailure)
            {
                if (last != null)
                    throw last;
                throw new TimeoutException(string.Format("No success after {0} tries.", retryCount));
            }
            return default(T);
        }
    }
}
