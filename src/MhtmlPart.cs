/*
 * Holds one MIME part of an MHTML document and renders it with ToString as three header lines, a
 * blank line and the body. The parameterless and four-string constructors take the fields as
 * given. The HTML constructor stores UTF-8 text as base64. The image constructor saves the image
 * into memory and stores those bytes as base64, with a MIME type chosen from the image's format.
 * The properties let callers change any field before rendering.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;

namespace OpsMgr.Tools.SecureReference
{
    public class MhtmlPart
    {
        /// <summary>
        /// Placeholders 0 to 3 are type, transfer encoding, location and body. Example: type
        /// text/css, encoding 8bit, location a.css and body x render as three header lines each
        /// ended by CRLF, an empty line, then x. The body is inserted as it is, so it must already
        /// be in the declared encoding.
        /// </summary>
        private string MhtmlPartFormat = "Content-Type: {0}\r\nContent-Transfer-Encoding: {1}\r\nContent-Location: {2}\r\n\r\n{3}";
        
        /// <summary>
        /// These defaults are used by the parameterless constructor. The image constructor keeps
        /// them when it gets a null image; then only the location is set and the body stays empty.
        /// </summary>
        private string mimeType = "text/plain";
        private string encoding = "8bit";
        private string content = string.Empty;
        private string location = string.Empty;

        /// <summary>
        /// One object is shared by every instance, so only one image constructor at a time in the
        /// process runs the save and encode steps.
        /// </summary>
        private static Object lockObject = new Object();
        
        public MhtmlPart()
        {            
        }

        public MhtmlPart(string type, string enc, string loc, string con)
        {
            mimeType = type;
            encoding = enc;
            location = loc;
            content = con;
        }
        
        /// <summary>
        /// Turns HTML text into UTF-8 bytes and then base64, so the part's declared encoding always
        /// matches its body. Three bytes become four characters, so 300 bytes give 400 characters,
        /// on six lines.
        /// </summary>
        public MhtmlPart(string loc, string con)
        {
            mimeType = "text/html; encoding=utf-8; charset=UTF-8";
            encoding = "base64";
            location = loc;
            UTF8Encoding encoder = new UTF8Encoding();
            byte[] b = encoder.GetBytes(con);
            // A new line every 76 characters (MHTML requirement)
            content = System.Convert.ToBase64String(b, Base64FormattingOptions.InsertLineBreaks);
        }
        
        public MhtmlPart(string loc, System.Drawing.Image image)
        {
            lock (MhtmlPart.lockObject)
            {
                //
                //  Remember the image location
                //
                location = loc;

                if (image != null)
                {
                    ImageFormat format = image.RawFormat;
                    // A bitmap made in memory reports MemoryBmp as its raw format, which is not a
                    // file format. PNG is written instead, and the MIME type is set to match what
                    // is actually saved.
                    if (image.RawFormat.Guid == ImageFormat.MemoryBmp.Guid)
                    {
                        //
                        //  Format cannot be MemoryBmp
                        //  Let's use png instead
                        //
                        this.mimeType = "image/png";
                        format = ImageFormat.Png;
                    }
                    else
                    {
                        // Any other format is saved as itself, so an unlisted one such as TIFF is
                        // written as TIFF but labelled application/octet-stream.
                        mimeType = GetImageContentType(image);
                    }

                    encoding = "base64";

                    //
                    //  Get the image
                    //
                    MemoryStream stream = new MemoryStream();
                    image.Save(stream, format);
                    byte[] buffer = new byte[stream.Length];

                    // Saving leaves the position at the end, so the stream must be rewound before
                    // it is copied into the buffer.
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.Read(buffer, 0, (int) stream.Length);

                    //
                    //  Encode the image
                    //  Use a new line every 76 characters (MHTML requirement)
                    //
                    content = System.Convert.ToBase64String(buffer, Base64FormattingOptions.InsertLineBreaks);
                }
            }
        }

        public string MimeType
        {
            get { return mimeType; }
            set { mimeType = value; }
        }

        public string Encoding
        {
            get { return encoding; }
            set { encoding = value; }
        }

        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }
        
        public override string ToString ()
        {
            return string.Format(MhtmlPartFormat, mimeType, encoding, location, content);
        }
        
        /// <summary>
        /// Maps only JPEG, GIF, PNG and BMP to image types. The image constructor handles MemoryBmp
        /// before calling here, so that format never reaches this method.
        /// </summary>
        private static string GetImageContentType(System.Drawing.Image image)
        {
            string contentType = string.Empty;

            if (image.RawFormat.Guid == ImageFormat.Jpeg.Guid)
            {
                contentType = "image/jpeg";
            }
            else if (image.RawFormat.Guid == ImageFormat.Gif.Guid)
            {
                contentType = "image/gif";
            }
            else if (image.RawFormat.Guid == ImageFormat.Png.Guid)
            {
                contentType = "image/png";
            }
            else if (image.RawFormat.Guid == ImageFormat.Bmp.Guid)
            {
                contentType = "image/bmp";
            }
            else // Other not supported types
            {
                contentType = "application/octet-stream";
            }

            return contentType;
        }
    }
}
