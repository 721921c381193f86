/*
 * Swaps Console.Out and Console.Error for string writers until Dispose puts the earlier writers
 * back. Out and Error return what has been written so far. Because the swap affects the whole
 * process, the tests that use it share the Console collection so that none of them overlap.
 */
using System;
using System.IO;

namespace Catapult.Tests
{
    /// <summary>
    /// Captures what a run writes to the console.
    /// </summary>
    public sealed class ConsoleOutput : IDisposable
    {
        private readonly TextWriter _out = Console.Out, _error = Console.Error;
        private readonly StringWriter _capturedOut = new StringWriter(), _capturedError = new StringWriter();

        public ConsoleOutput()
        {
            Console.SetOut(_capturedOut);
            Console.SetError(_capturedError);
        }

        public string Out => _capturedOut.ToString();
        public string Error => _capturedError.ToString();

        public void Dispose()
        {
            Console.SetOut(_out);
            Console.SetError(_error);
        }
    }
}
