/*
 * A MemoryStream subclass whose disposal does nothing, so the stream stays open and usable after
 * Dispose or the end of a using block. Each constructor passes its arguments straight to the
 * matching MemoryStream constructor.
 */
using System.IO;

namespace MegaTron.Helpers
{
    /// <summary>
    /// Utility stream classes.
    /// </summary>
    public class OpenMemoryStream : MemoryStream
    {
        public OpenMemoryStream() : base()
        {
        }
        public OpenMemoryStream(int capacity) : base(capacity)
        {
        }
        public OpenMemoryStream(byte[] buffer) : base(buffer, true)
        {
        }
        public OpenMemoryStream(byte[] buffer, bool writable) : base(buffer, writable)
        {
        }
        /// <summary>
        /// Slice form: defaults to writable, and publiclyVisible is false.
        /// </summary>
        public OpenMemoryStream(byte[] buffer, int index, int count) : base(buffer, index, count, true, false)
        {
        }
        public OpenMemoryStream(byte[] buffer, int index, int count, bool writable) : base(buffer, index, count, writable, false)
        {
        }
        public OpenMemoryStream(byte[] buffer, int index, int count, bool writable, bool publiclyVisible) : base(buffer, index, count, writable, publiclyVisible)
        {
        }

        /// <summary>
        /// Because base.Dispose is not called, the stream is never marked closed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }
    }
}
