using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Mom.Internal;
using Microsoft.EnterpriseManagement.Monitoring;

namespace OpsMgr.Tools.SecureReference
{
    /// <summary>
    /// Common helper functions for OpsMgr.
    /// </summary>
    internal partial class SecureReferenceCommon
    {
        /// <summary>
        /// Longer names are cut to this many characters before they go into a list view; the limit
        /// applies to character count, not bytes.
        /// </summary>
        private const int MaxListViewDisplay = 750;

        /// <summary>
        /// The stylesheet for an empty or unknown data item type: it copies the input to the result.
        /// </summary>
        private const string CopyTransformation = "<xsl:stylesheet version=\"1.0\" xmlns:xsl=\"http://www.w3.org/1999/XSL/Transform\"><xsl:template match=\"@*|node()\"><xsl:copy><xsl:apply-templates select=\"@*|node()\" /></xsl:copy></xsl:template></xsl:stylesheet>";

        /// <summary>
        /// Shows the exception dialog with the given message.
        /// </summary>
        public static void ShowException(IWin32Window owner, string message, Exception e)
        {
            if (message == null)
            {
                throw new ArgumentNullException("message");
            }
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // The using block already disposes the form, so the explicit Dispose below runs a
            // second time on the same form.
            using (SecureReferenceExceptionForm form = new SecureReferenceExceptionForm(message, e))
            {
                form.StartPosition = FormStartPosition.CenterParent;

                if (owner != null)
                {
                    form.ShowDialog(owner);
                }
                else
                {
                    form.ShowDialog();
                }

                form.Dispose();
            }
        }

        /// <summary>
        /// Executes the method and retries it once when the SDK reports a transient error.
        /// </summary>
        /// <param name="method">The method delegate to execute.</param>
        /// <param name="owner">The sender passed to the method.</param>
        /// <param name="mg">The management group to reconnect, if needed.</param>
        /// <returns>Always null.</returns>
        public static Exception ExceptionWrapperSdkRetry(
            EventHandler method,
            object owner,
            ManagementGroup mg)
        {
            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            try
            {
                method(owner, null);
            }
            catch (TimeoutException)
            {
                // retry, the SDK could be busy at the moment
                method(owner, null);
            }
            catch (InconsistentDataException)
            {
                // retry, the SDK could be processing a full list of items
                // Microsoft.EnterpriseManagement.Common.InconsistentDataException: Inconsistent collection retrieved, please retry the operation.
                method(owner, null);
            }
            catch (ServerDisconnectedException)
            {
                // retry, the SDK could be trying to reconnect but it could not.
                // This problem could occur for example when Server is restarting or goes nto maintenance mode
                // (for example WS2008 patches with Reboot=Server), so the SDK can auto
                // reconnect, but sometimes it fails. We will give it one more chance to
                // for a second release to do the job.
                // A group that reconnected on its own gets its second chance at once.
                if (mg != null)
                {
                    if (!mg.IsConnected)
                    {
                        mg.Reconnect();
                        // Reconnect can return without error and still leave the group
                        // disconnected; rethrowing keeps the original disconnect exception rather
                        // than running method against a dead connection.
                        if (!mg.IsConnected)
                        {
                            throw;
                        }
                    }

                    method(owner, null);
                }
                else
                {
                    throw;
                }
            }

            return null;
        }

        /// <summary>
        /// A central place where standard exceptions are dealt with, according to
        /// span of implementation from "Object Model Guide" v1.0 November 2007
        /// (i.e. from top of the call stack, excluding console UI calls).
        /// </summary>
        /// <param name="owner">The owner of the Message Box.</param>
        /// <param name="method">The method delegate to execute.</param>
        /// <param name="format">The format of the error message.</param>
        /// <param name="args">The arguments of the format string.</param>
        /// <returns>An exception, if any, otherwise null.</returns>
        public static Exception ExceptionWraper(
            EventHandler method,
            IWin32Window owner,
            ManagementGroup mg,
            string format,
            object[] args)
        {
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }

            if (method == null)
            {
                throw new ArgumentNullException("method");
            }

            try
            {
                ExceptionWrapperSdkRetry(method, owner, mg);
            }
            catch (Exception ex)
            {
                string message = format;

                // With null args the format is shown as is, so braces in a resource string are not
                // treated as placeholders; with args, a brace mismatch throws FormatException
                // inside this catch block.
                if (args != null)
                {
                    message = string.Format(CultureInfo.InvariantCulture, format, args);
                }

                ShowException(owner, message, ex);

                Form form = owner as Form;

                if (form != null)
                {
                    // Resets a wait cursor the caller may have set, since an exception skips the
                    // caller's own reset.
                    form.Cursor = Cursors.Default;
                }

                return ex;
            }

            return null;
        }

        /// <summary>
        /// A central place where standard exceptions are dealt with, according to
        /// span of implementation from "Object Model Guide" v1.0 November 2007
        /// (i.e. from top of the call stack, excluding console UI calls).
        /// </summary>
        /// <param name="owner">The owner of the Message Box.</param>
        /// <param name="method">The method delegate to execute.</param>
        /// <returns>An exception, if any, otherwise null.</returns>
        public static Exception ExceptionWraper(
            EventHandler method,
            IWin32Window owner,
            ManagementGroup mg)
        {
            return ExceptionWraper(method, owner, mg, OpsMgr.Tools.SecureReference.Properties.Resources.GenericExceptionMask, null);
        }

        /// <summary>
        /// Displays an error message
        /// </summary>
        /// <param name="owner">The owner of the Message Box</param>
        /// <param name="format">The format of the error message.</param>
        /// <param name="args">The arguments of the format string.</param>
        public static void DisplayErrorMessage(IWin32Window owner, string format, object[] args)
        {
            if (format == null)
            {
                throw new ArgumentNullException("format");
            }

            string message = format;

            if (args != null)
            {
                message = string.Format(CultureInfo.InvariantCulture, format, args);
            }

            // The owner must be a Control for the right-to-left lookup to work; any other
            // IWin32Window gives left-to-right options.
            MessageBoxOptions mbops = GetEnforcedMessageBoxOptionsFromParent(owner as Control);
            MessageBox.Show(owner, message, OpsMgr.Tools.SecureReference.Properties.Resources.ErrorMessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, mbops);
        }

        /// <summary>
        /// Get Message box options per owner's RTL property
        /// </summary>
        /// <param name="parent">Owner of the message box</param>
        /// <returns>appropriate value if owner is RTL oe LTR or 0</returns>
        public static MessageBoxOptions GetEnforcedMessageBoxOptionsFromParent(Control parent)
        {
            MessageBoxOptions result = 0;

            // find if this control is rtl or not, by looking it and its parents
            while (parent != null)
            {
                RightToLeft rtl = parent.RightToLeft;

                if (rtl != RightToLeft.Inherit)
                {
                    if (rtl == RightToLeft.Yes)
                    {
                        result = MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading;
                    }

                    break;
                }

                parent = parent.Parent;
            }

            return result;
        }

        /// <summary>
        /// Clip name to maximum size.
        /// A ListViewItem can apparently display no more that 750 characters
        /// </summary>
        /// <param name="nameParam">Display name to modify.  No null.</param>
        /// <returns>The clipped name.</returns>
        public static string FixForListViewDisplayNameLength(string nameParam)
        {
            // Null is passed through unchanged. A 1000-character name comes back as its first 750
            // characters.
            if (nameParam != null)
            {
                if (nameParam.Length > MaxListViewDisplay)
                {
                    nameParam = nameParam.Substring(0, MaxListViewDisplay);
                }
            }
            return nameParam;
        }

        /// <summary>
        /// Make it not null, not white space and not empty
        /// </summary>
        /// <param name="displayName">display name (can be null)</param>
        /// <returns>display name</returns>
        /// <remarks>
        /// There could be problems displaying things that have no
        /// name localized, but if we make up one, the user would never know what the
        /// actual name is. So we will do no text in listviews.
        /// </remarks>
        public static string AdjustDisplayName(string displayName)
        {
            // Null becomes an empty string. Whitespace-only names are returned unchanged, since
            // IsNullOrEmpty does not treat them as empty.
            if (string.IsNullOrEmpty(displayName))
            {
                // use this instead
                return string.Empty;
            }

            return displayName;
        }

        /// <summary>
        /// Convert a hexstring into an array of bytes.
        /// </summary>
        /// <remarks>
        /// Does not validate format.
        /// </remarks>
        public static byte[] GetByteArrayFromHexString(string hexString)
        {
            byte[] bytes = new byte[hexString.Length / 2];

            for (int i = 0, j = 0; (i + 1) < hexString.Length; i += 2)
            {
                string hexValue = hexString.Substring(i, 2);
                byte b;

                // Pairs that fail to parse are skipped without advancing j, so the result keeps
                // trailing zero bytes instead of being shorter. For example, "zz01" gives { 0x01,
                // 0x00 }.
                if (byte.TryParse(hexValue, NumberStyles.AllowHexSpecifier, CultureInfo.CurrentCulture, out b))
                {
                    bytes[j++] = b;
                }
            }

            return bytes;
        }

        /// <summary>
        /// Generate the xml from the rule.
        /// </summary>
        /// <param name="mg">ManagementGroup</param>
        /// <param name="xmlDataType">The data type xml.</param>
        /// <returns>The generated document if any, otherwise null.</returns>
        public static XPathDocument TransformDatatype(ManagementGroup mg, XPathNavigator xmlDataType)
        {
            XPathDocument data = null;

            // If the navigator is not on an element, it moves to its first child. In that case it
            // is moved in place, and the transform later starts from that child.
            if (xmlDataType.NodeType == XPathNodeType.Element || xmlDataType.MoveToFirstChild())
            {
                // find the data item type
                string dataItemType = "";

                XPathNavigator node = xmlDataType.CreateNavigator();
                // A node with no attributes stays on the element, so the check below compares the
                // element's own name. An element named "type" would then supply its value as the
                // data type.
                node.MoveToFirstAttribute();
                
                do
                {
                    if (node.LocalName == "type")
                    {
                        break;
                    }
                }
                while (node.MoveToNextAttribute());

                if (node.LocalName == "type")
                {
                    dataItemType = node.Value;
                }

                // An empty type gets the copying stylesheet in GetTransformForDatatype.
                data = TransformDatatypeImpl(mg, dataItemType, xmlDataType);
            }

            return data;
        }

        /// <summary>
        /// Generate the xml from the rule.
        /// </summary>
        /// <param name="dataItemType">The data item type, e.g. System.Discovery.Data. If null or empty
        /// then xmlDataType will just be copied to the result.</param>
        /// <param name="xmlDataType">The data type xml.</param>
        /// <returns>The generated document if any, otherwise null.</returns>
        private static XPathDocument TransformDatatypeImpl(ManagementGroup mg, string dataItemType, XPathNavigator xmlDataType)
        {
            XPathDocument data = null;
            StringWriter io = null;
            StringReader resultWR = null;

            try
            {
                XslCompiledTransform substitutions = GetTransformForDatatype(mg, dataItemType);

                // Get arguments for Xsl
                XsltArgumentList args = new XsltArgumentList();

                // Add the helper
                args.AddExtensionObject(
                    "urn:DatatypeTransformer", new DatatypeTransformer(mg));

                io = new StringWriter();

                // Do the transformation
                substitutions.Transform(xmlDataType, args, io);
                
                string resultXml = io.GetStringBuilder().ToString();
                
                resultWR = new StringReader(resultXml);

                data = new XPathDocument(resultWR);
            }
            catch (XsltException exception)
            {
                // Only XSLT runtime errors are turned into a document that shows the error text,
                // escaped so that a '<' in it stays text. Load and lookup errors propagate to the
                // caller.
                data = new XPathDocument(new StringReader(string.Format(CultureInfo.InvariantCulture, "<P>{0}</P>", System.Security.SecurityElement.Escape(exception.ToString()))));
            }
            finally
            {
                if (io != null)
                {
                    io.Close();
                }
                
                if (resultWR != null)
                {
                    resultWR.Close();
                }
            }

            return data;
        }

        /// <summary>
        /// Generate the XML from the rule.
        /// </summary>
        /// <param name="mg">The Management group.</param>
        /// <param name="dataItemType">The data item type, e.g. System.Discovery.Data. If null or empty
        /// then xmlDataType will just be copied to the result.</param>
        /// <returns>Transform if found, otherwise the transformation that copies the input</returns>
        private static XslCompiledTransform GetTransformForDatatype(ManagementGroup mg, string dataItemType)
        {
            string xsltTransformation = CopyTransformation;
            XmlReader xmlReader = null;

            try
            {
                if (!string.IsNullOrEmpty(dataItemType))
                {
                    ReadOnlyCollection<MonitoringDataType> monitoringDataTypes = mg.GetMonitoringDataTypes(dataItemType);
                    // Takes the first match; a type name that matches nothing keeps the copy.
                    if (monitoringDataTypes.Count != 0)
                    {
                        xsltTransformation = monitoringDataTypes[0].GetTransform();
                    }
                }

                XslCompiledTransform substitutions = new XslCompiledTransform();
                xmlReader = System.Xml.XmlReader.Create(new StringReader(xsltTransformation));

                substitutions.Load(xmlReader);

                return substitutions;
            }
            finally
            {
                if (xmlReader != null)
                {
                    xmlReader.Close();
                }
            }
        }
    }
}
