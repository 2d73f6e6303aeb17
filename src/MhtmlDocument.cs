/*
 * Builds a multipart/related MHTML text from a root document part and any added parts, and writes
 * it to one file path fixed at construction. Header fields and the boundary come from the
 * constructors or properties, and Document must be set before ToString or Save produce any
 * content. Save runs under one static lock shared by all instances and replaces an existing file
 * only when asked to. Dispose deletes that same file, detaches the object from its site's
 * container and raises Disposed, so the file lasts only as long as the object.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Security.Permissions;
using System.ComponentModel;
using System.Web;

namespace OpsMgr.Tools.SecureReference
{
    public class MhtmlDocument : IDisposable, IComponent
    {
        /// <summary>
        /// Format slots are {0} sender, {1} subject, {2} date and {3} boundary; the boundary named
        /// here must match the separator lines BuildMhtml writes.
        /// </summary>
        private const string MhtmlHeader = "From: <{0}>\r\nSubject: {1}\r\nDate: {2}\r\nMIME-Version: 1.0\r\nContent-Type: multipart/related;\r\n\tboundary=\"{3}\";\r\n\ttype=\"text/html\"\r\nX-MimeOLE: Produced By Microsoft MimeOLE V6.00.2800.1106\r\n\r\nThis is a multi-part message in MIME format.\r\n";

        private MhtmlPart document;
        private ISite site;
        private EventHandler disposed;

        private string subject = string.Empty;
        private DateTime date = DateTime.Now;
        private string from = string.Empty;
        private string boundary = string.Empty;
        private string filename = string.Empty;
        private List<MhtmlPart> parts = new List<MhtmlPart>();
        /// <summary>
        /// Static, so every instance shares this one lock and saves to any path run one at a time
        /// within the process.
        /// </summary>
        private static object lockObject = new object();

        public MhtmlDocument(string fileName, string sender, string sub, string bound, DateTime time)
        {
            subject = sub;
            from = sender;
            date = time;
            // Only the constructor adds this prefix; a value set later through Boundary is used
            // exactly as given.
            boundary = "==_NextPart_" + bound;
            filename = fileName;
        }

        /// <summary>
        /// Each document gets a fresh boundary from a GUID in "N" format, which is 32 hex digits
        /// with no hyphens, along with an empty sender and subject.
        /// </summary>
        public MhtmlDocument(string fileName)
            : this(fileName, string.Empty, string.Empty, Guid.NewGuid().ToString("N"), DateTime.Now)
        { }

        public event EventHandler Disposed
        {
            // Synchronized on the instance, so concurrent subscribe and unsubscribe calls do not
            // lose handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                disposed += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                disposed -= value;
            }
        }

        public string Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        public string From
        {
            get
            {
                return from;
            }
            set
            {
                from = value;
            }
        }

        public string Boundary
        {
            get
            {
                return boundary;
            }
            set
            {
                boundary = value;
            }
        }

        public MhtmlPart Document
        {
            get
            {
                return document;
            }
            set
            {
                document = value;
            }
        }

        #region IComponent Members

        public ISite Site
        {
            get
            {
                return site;
            }
            set
            {
                site = value;
            }
        }

        #endregion

        /// <summary>
        /// Parts keep insertion order and are written after the root document; adding the same part
        /// twice writes it twice.
        /// </summary>
        public void AddPart(MhtmlPart part)
        {
            parts.Add(part);
        }
        /// <summary>
        /// Returns an empty string instead of throwing when no root document is set, so Save then
        /// writes an empty file.
        /// </summary>
        public override string ToString()
        {
            if (document != null)
            {
                return BuildMhtml();
            }
            return string.Empty;
        }

        #region IDisposable Members

        /// <summary>
        /// Deletes the file at the construction path even if Save never wrote it; a locked or
        /// denied delete is ignored and the file remains.
        /// </summary>
        public void Dispose()
        {
            if (File.Exists(filename))
            {
                try
                {
                    File.Delete(filename);
                }
                catch (IOException)
                {

                }
                catch (UnauthorizedAccessException)
                {
                }
            }

            if (site != null && site.Container != null)
            {
                // Lets a designer container drop its reference before Disposed fires.
                site.Container.Remove(this);
            }

            if (disposed != null)
            {
                disposed(this, new EventArgs());
            }
        }

        #endregion

        public void Save()
        {
            Save(true);
        }

        public void Save(bool overwrite)
        {
            lock (lockObject)
            {
                if (File.Exists(filename))
                {
                    if (overwrite)
                    {
                        bool success = false;
                        // With a start value of 3 the loop tries the delete three times: no pause
                        // after the first failure (3 < 3 is false), then a 100 ms pause after the
                        // failures at 2 and 1, and it stops as soon as the file is gone.
                        int retryTimes = 3;
                        do
                        {
                            try
                            {
                                File.Delete(filename);
                            }
                            catch (IOException)
                            {
                            }
                            catch (UnauthorizedAccessException)
                            {
                            }

                            success = !File.Exists(filename);
                            if (!success && retryTimes < 3)
                            {
                                Thread.Sleep(100);
                            }

                            if (success)
                            {
                                break;
                            }
                        } while (--retryTimes > 0);

                        if (!success)
                        {
                            // If the old file could not be removed, nothing is written, the old
                            // file stays and the caller is told.
                            throw new IOException("The file " + filename + " could not be replaced.");
                        }
                    }
                    else
                    {
                        // When overwrite is false, an existing file is left untouched and Save
                        // returns without any signal.
                        return;
                    }
                }

                FileStream fs = null;
                StreamWriter writer = null;
                try
                {
                    // Write failures reach the caller; the streams are still closed.
                    fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);
                    writer = new StreamWriter(fs);
                    // ToString builds the whole text in memory before anything is written;
                    // StreamWriter's default encoding is UTF-8.
                    writer.Write(ToString());
                }
                finally
                {
                    if (writer != null)
                    {
                        writer.Close();
                    }

                    if (fs != null)
                    {
                        fs.Close();
                    }
                }
            }
        }
        private string BuildMhtml()
        {
            if (document == null)
            {
                throw new InvalidOperationException();
            }

            StringBuilder sb = new StringBuilder();
            // Every header value is HTML-encoded, so a subject "A & B" appears as "A &amp; B"; the
            // date uses the current culture's general "G" format.
            sb.AppendFormat(MhtmlHeader, HttpUtility.HtmlEncode(from),
                HttpUtility.HtmlEncode(subject),
                HttpUtility.HtmlEncode(date.ToString("G", CultureInfo.CurrentCulture)),
                HttpUtility.HtmlEncode(boundary)
                );
            sb.AppendLine();

            // The main document is written first, as the root part that readers display.
            sb.Append("--");
            // Each separator gets the same encoding so it stays identical to the boundary named in
            // the header.
            sb.Append(HttpUtility.HtmlEncode(boundary));
            sb.AppendLine();
            sb.Append(document.ToString());
            sb.AppendLine();

            // Each added part follows in insertion order, each preceded by a boundary line.
            foreach (MhtmlPart part in parts)
            {
                sb.Append("--");
                sb.Append(HttpUtility.HtmlEncode(boundary));
                sb.AppendLine();
                sb.Append(part.ToString());
                sb.AppendLine();
                // The extra blank line separates each part's content from the next boundary line.
                sb.AppendLine();
            }

            // The closing delimiter is the boundary with "--" on both sides, which ends the
            // multipart body; no newline follows it.
            sb.Append("--");
            sb.Append(HttpUtility.HtmlEncode(boundary));
            sb.Append("--");

            return sb.ToString();
        }
    }
}
