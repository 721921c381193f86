/*
 * Try wrappers for creating a folder, setting the read-only flag and writing text. Each runs its
 * action and returns true when it completes; on any exception it stores the message in
 * LastExceptionString and returns false.
 */
using System;
using System.IO;

namespace TELTATRO.CoreKit
{
    public partial class FileSystem
    {
        /// <summary>
        /// The message of the last exception a Try method of the file system caught.
        /// </summary>
        public string LastExceptionString { get; private set; }

        public bool TryCreateDirectory(IUrl folder)
        {
            return Try(() => Directory.CreateDirectory(folder.ToFileSystemPath()));
        }

        public bool TrySetReadOnly(IUrl file, bool readOnly)
        {
            return Try(() => SetReadOnly(file, readOnly));
        }

        public bool TryWriteToDisk(string text, IUrl file)
        {
            return Try(() => WriteToDisk(text, file));
        }

        private bool Try(Action action)
        {
            try
            {
                action();
                return true;
            }
            catch (Exception e)
            {
                // Only failures write this, so after a success it still holds the message of the
                // previous failure.
                LastExceptionString = e.Message;
                return false;
            }
        }
    }
}
