// Stand-in for the BASS audio library: the network side of URL streams. An HTTP request with
// "Icy-MetaData: 1", a download thread that strips the ICY metadata blocks out of the audio and keeps
// the latest one, and a bounded byte queue from which the decoder reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Un4seen.Bass
{
    /// <summary>Bounded FIFO of bytes between one writer thread and one reader thread.</summary>
    internal sealed class ByteQueue
    {
        private readonly object sync = new object();
        private readonly byte[] ring;
        private int head;
        private int count;
        private bool completed;
        private bool closed;
        private bool readerWaiting;
        private int resumeLevel;

        public ByteQueue(int capacity)
        {
            ring = new byte[capacity];
        }

        /// <summary>
        /// Once the reader has found the queue empty, it waits until this many bytes are buffered
        /// (or the data ends), so that a slow connection gives steady pauses rather than stutter.
        /// </summary>
        public int ResumeLevel
        {
            set { lock (sync) { resumeLevel = Math.Min(value, ring.Length / 2); } }
        }

        /// <summary>True while the reader waits for data that has not come yet.</summary>
        public bool ReaderWaiting
        {
            get { lock (sync) { return readerWaiting; } }
        }

        /// <summary>True when the writer is done (or the queue closed) and nothing is left to read.</summary>
        public bool AtEnd
        {
            get { lock (sync) { return closed || (completed && count == 0); } }
        }

        public bool Completed
        {
            get { lock (sync) { return completed || closed; } }
        }

        /// <summary>Adds bytes, waiting while the queue is full; false once the queue is closed.</summary>
        public bool Write(byte[] data, int offset, int length)
        {
            lock (sync)
            {
                while (length > 0)
                {
                    while (count == ring.Length && !closed)
                    {
                        Monitor.Wait(sync);
                    }
                    if (closed)
                    {
                        return false;
                    }
                    int tail = (head + count) % ring.Length;
                    int chunk = Math.Min(length, Math.Min(ring.Length - count, ring.Length - tail));
                    Buffer.BlockCopy(data, offset, ring, tail, chunk);
                    count += chunk;
                    offset += chunk;
                    length -= chunk;
                    Monitor.PulseAll(sync);
                }
                return true;
            }
        }

        /// <summary>Takes at least one byte, waiting while the queue is empty; 0 at the end.</summary>
        public int Read(byte[] buffer, int offset, int length)
        {
            lock (sync)
            {
                if (count == 0 && !completed && !closed)
                {
                    readerWaiting = true;
                    while (count < Math.Max(1, resumeLevel) && !completed && !closed)
                    {
                        Monitor.Wait(sync);
                    }
                    readerWaiting = false;
                }
                if (closed || count == 0)
                {
                    return 0;
                }
                int done = 0;
                while (done < length && count > 0)
                {
                    int chunk = Math.Min(length - done, Math.Min(count, ring.Length - head));
                    Buffer.BlockCopy(ring, head, buffer, offset + done, chunk);
                    head = (head + chunk) % ring.Length;
                    count -= chunk;
                    done += chunk;
                }
                Monitor.PulseAll(sync);
                return done;
            }
        }

        /// <summary>Copies the first bytes without taking them, waiting up to timeoutMs for them.</summary>
        public int Peek(byte[] buffer, int length, int timeoutMs)
        {
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            lock (sync)
            {
                while (count < length && !completed && !closed)
                {
                    int left = (int)(deadline - DateTime.UtcNow).TotalMilliseconds;
                    if (left <= 0)
                    {
                        break;
                    }
                    Monitor.Wait(sync, left);
                }
                int n = Math.Min(length, count);
                for (int i = 0; i < n; i++)
                {
                    buffer[i] = ring[(head + i) % ring.Length];
                }
                return n;
            }
        }

        /// <summary>The writer has no more data.</summary>
        public void Complete()
        {
            lock (sync)
            {
                completed = true;
                Monitor.PulseAll(sync);
            }
        }

        /// <summary>Ends the queue at once for both sides.</summary>
        public void Close()
        {
            lock (sync)
            {
                closed = true;
                Monitor.PulseAll(sync);
            }
        }
    }

    /// <summary>Read-only, forward-only stream over a ByteQueue (Position counts the bytes read).</summary>
    internal sealed class QueueStream : Stream
    {
        private readonly ByteQueue queue;
        private long position;

        public QueueStream(ByteQueue queue)
        {
            this.queue = queue;
        }

        public bool AtEnd
        {
            get { return queue.AtEnd; }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override bool CanSeek
        {
            get { return false; }
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override long Length
        {
            get { throw new NotSupportedException(); }
        }

        public override long Position
        {
            get { return position; }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (count <= 0)
            {
                return 0;
            }
            int read = queue.Read(buffer, offset, count);
            position += read;
            return read;
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void Flush()
        {
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>One HTTP (SHOUTcast/Icecast) connection of a URL stream.</summary>
    internal sealed class NetSource : IDisposable
    {
        private readonly HttpWebRequest request;
        private readonly HttpWebResponse response;
        private readonly Stream body;
        private readonly ByteQueue queue;
        private readonly int metaInterval;
        private readonly DOWNLOADPROC downloadProc;
        private readonly IntPtr user;
        private volatile string metadata;
        private volatile bool disposed;
        private volatile bool failed;
        private long received;

        private NetSource(HttpWebRequest request, HttpWebResponse response, int bufferBytes, DOWNLOADPROC proc, IntPtr user)
        {
            this.request = request;
            this.response = response;
            downloadProc = proc;
            this.user = user;
            body = response.GetResponseStream();
            queue = new ByteQueue(bufferBytes);
            ContentType = response.ContentType ?? string.Empty;

            var http = new List<string>();
            var icy = new List<string>();
            http.Add(string.Format("HTTP/{0} {1} {2}", response.ProtocolVersion, (int)response.StatusCode, response.StatusDescription));
            foreach (string key in response.Headers.AllKeys)
            {
                string[] values = response.Headers.GetValues(key) ?? new string[] { string.Empty };
                foreach (string value in values)
                {
                    http.Add(key + ": " + value);
                    if (key.StartsWith("icy-", StringComparison.OrdinalIgnoreCase))
                    {
                        icy.Add(key + ":" + value);
                    }
                }
            }
            HttpTags = http.ToArray();
            IcyTags = icy.Count > 0 ? icy.ToArray() : null;

            int interval;
            string metaint = response.Headers["icy-metaint"];
            metaInterval = metaint != null && int.TryParse(metaint.Trim(), out interval) && interval > 0 ? interval : 0;

            var thread = new Thread(Download);
            thread.IsBackground = true;
            thread.Name = "BASS download";
            thread.Start();
        }

        public string[] HttpTags { get; private set; }

        public string[] IcyTags { get; private set; }

        public string ContentType { get; private set; }

        /// <summary>The latest ICY metadata text, null before the first one.</summary>
        public string Metadata
        {
            get { return metadata; }
        }

        /// <summary>True while the decoder waits for data from the network.</summary>
        public bool Stalled
        {
            get { return queue.ReaderWaiting && !queue.Completed; }
        }

        /// <summary>True when the download broke off (a read timeout, a reset) before any audio came.</summary>
        public bool FailedEmpty
        {
            get { return failed && Interlocked.Read(ref received) == 0; }
        }

        /// <summary>True once the server closed the connection (or it failed).</summary>
        public bool DownloadEnded
        {
            get { return queue.Completed; }
        }

        /// <summary>From now on a stall lasts until about a second of audio is buffered.</summary>
        public void StartRebuffering()
        {
            int kbps;
            string[] icy = IcyTags ?? new string[0];
            string bitrate = Array.Find(icy, t => t.StartsWith("icy-br:", StringComparison.OrdinalIgnoreCase));
            if (bitrate == null || !int.TryParse(bitrate.Substring(7).Split(',')[0].Trim(), out kbps) || kbps <= 0)
            {
                kbps = 128;
            }
            queue.ResumeLevel = Math.Min(kbps, 640) * 125;
        }

        public Stream OpenAudio()
        {
            return new QueueStream(queue);
        }

        public int Peek(byte[] buffer, int length, int timeoutMs)
        {
            return queue.Peek(buffer, length, timeoutMs);
        }

        /// <summary>Connects and reads the response headers; null with an error code on failure.</summary>
        public static NetSource Open(string url, long offset, int timeoutMs, int bufferMs, string proxy, DOWNLOADPROC proc, IntPtr user, out BASSError error)
        {
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Headers["Icy-MetaData"] = "1";
                request.UserAgent = "Webradio2 (BASS stand-in)";
                request.AllowReadStreamBuffering = false;
                request.KeepAlive = false;
                request.Timeout = timeoutMs;
                request.ReadWriteTimeout = timeoutMs;
                request.Proxy = CreateProxy(proxy);
                if (request.ServicePoint.ConnectionLimit < 32)
                {
                    // Long-lived audio connections must not starve the application's own requests.
                    request.ServicePoint.ConnectionLimit = 32;
                }
                if (offset > 0)
                {
                    request.AddRange(offset);
                }
                response = (HttpWebResponse)request.GetResponse();
                // Room for the configured buffer length at up to 320 kbit/s, at least 128 KiB.
                int bytes = (int)Math.Min(16L << 20, Math.Max(128L << 10, 40000L * bufferMs / 1000));
                error = BASSError.BASS_OK;
                return new NetSource(request, response, bytes, proc, user);
            }
            catch (WebException e)
            {
                error = e.Status == WebExceptionStatus.Timeout ? BASSError.BASS_ERROR_TIMEOUT
                    : e.Status == WebExceptionStatus.NameResolutionFailure || e.Status == WebExceptionStatus.ProxyNameResolutionFailure ? BASSError.BASS_ERROR_NONET
                    : BASSError.BASS_ERROR_FILEOPEN;
            }
            catch (Exception)
            {
                error = BASSError.BASS_ERROR_FILEOPEN;
            }
            try
            {
                if (response != null)
                {
                    response.Close();
                }
                if (request != null)
                {
                    request.Abort();
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>null: the system proxy; "": a direct connection; else "[user:pass@]host:port".</summary>
        private static IWebProxy CreateProxy(string setting)
        {
            if (setting == null)
            {
                return WebRequest.DefaultWebProxy;
            }
            string text = setting.Trim();
            if (text.Length == 0)
            {
                return null;
            }
            int scheme = text.IndexOf("://", StringComparison.Ordinal);
            if (scheme >= 0)
            {
                text = text.Substring(scheme + 3);
            }
            string credentials = null;
            int at = text.LastIndexOf('@');
            if (at >= 0)
            {
                credentials = text.Substring(0, at);
                text = text.Substring(at + 1);
            }
            var proxy = new WebProxy("http://" + text.TrimEnd('/') + "/");
            if (credentials != null)
            {
                int colon = credentials.IndexOf(':');
                proxy.Credentials = colon >= 0
                    ? new NetworkCredential(credentials.Substring(0, colon), credentials.Substring(colon + 1))
                    : new NetworkCredential(credentials, string.Empty);
            }
            return proxy;
        }

        private void Download()
        {
            var buffer = new byte[16384];
            IntPtr native = IntPtr.Zero;
            try
            {
                int untilMeta = metaInterval;
                while (!disposed)
                {
                    int want = metaInterval > 0 ? Math.Min(buffer.Length, untilMeta) : buffer.Length;
                    int read = body.Read(buffer, 0, want);
                    if (read <= 0 || !queue.Write(buffer, 0, read))
                    {
                        break;
                    }
                    Interlocked.Add(ref received, read);
                    if (downloadProc != null)
                    {
                        if (native == IntPtr.Zero)
                        {
                            native = Marshal.AllocHGlobal(buffer.Length);
                        }
                        Marshal.Copy(buffer, 0, native, read);
                        CallDownloadProc(native, read);
                    }
                    if (metaInterval > 0)
                    {
                        untilMeta -= read;
                        if (untilMeta == 0)
                        {
                            if (!ReadMetadataBlock())
                            {
                                break;
                            }
                            untilMeta = metaInterval;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A read timeout, a reset connection or Dispose: the download ends here.
                failed = true;
            }
            finally
            {
                queue.Complete();
                if (native != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(native);
                }
                if (downloadProc != null && !disposed)
                {
                    CallDownloadProc(IntPtr.Zero, 0);
                }
                CloseConnection();
            }
        }

        private void CallDownloadProc(IntPtr data, int length)
        {
            try
            {
                downloadProc(data, length, user);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>Reads one length byte and that many 16-byte units of metadata text.</summary>
        private bool ReadMetadataBlock()
        {
            var one = new byte[1];
            if (!ReadFully(one, 1))
            {
                return false;
            }
            int length = one[0] * 16;
            if (length == 0)
            {
                return true;
            }
            var block = new byte[length];
            if (!ReadFully(block, length))
            {
                return false;
            }
            int end = length;
            while (end > 0 && block[end - 1] == 0)
            {
                end--;
            }
            if (end > 0)
            {
                metadata = DecodeText(block, end);
            }
            return true;
        }

        private bool ReadFully(byte[] buffer, int length)
        {
            int done = 0;
            while (done < length)
            {
                int read = body.Read(buffer, done, length - done);
                if (read <= 0)
                {
                    return false;
                }
                done += read;
            }
            return true;
        }

        /// <summary>UTF-8 when the bytes are valid UTF-8, else Latin-1 (what most SHOUTcast servers send).</summary>
        private static string DecodeText(byte[] data, int length)
        {
            try
            {
                return new UTF8Encoding(false, true).GetString(data, 0, length);
            }
            catch (ArgumentException)
            {
                return Encoding.GetEncoding(28591).GetString(data, 0, length);
            }
        }

        private void CloseConnection()
        {
            try
            {
                response.Close();
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            queue.Close();
            try
            {
                request.Abort();
            }
            catch (Exception)
            {
            }
            CloseConnection();
        }
    }
}
