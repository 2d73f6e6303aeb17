/*
 * Pins down the rules the jobs rest on. It checks which workflow kinds yield a Run As profile,
 * which exceptions the SDK retry wrapper retries and how often, how hex text becomes bytes, and
 * how the archive is laid out. Each test calls one helper directly on a fresh group or plain
 * values.
 */
namespace OpsMgr.Tools.SecureReference.Tests
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Microsoft.EnterpriseManagement;
    using Microsoft.EnterpriseManagement.Common;
    using Xunit;

    /// <summary>
    /// The rules and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// Each alert's workflow is a different kind. The profile found, or null, shows whether
        /// that kind is searched.
        /// </summary>
        [Theory]
        [InlineData("ND2", "Profile One")]
        [InlineData("ND3", "Profile Three")]
        [InlineData("ND4", "Profile One")]
        [InlineData("ND5", "Profile Two")]
        [InlineData("ND6", null)]
        public void EachWorkflowKindIsScannedForRunAsReferences(string alert, string profile)
        {
            // Discovery, task (write action after a plain probe), diagnostic (nested type),
            // recovery; a monitor ends the search with nothing.
            var profiles = TestGroup.Alert(TestGroup.Connect(), alert).GetProfiles();

            // For a monitor GetProfiles returns null, not an empty list, so Single is reached only
            // when profiles exist.
            Assert.Equal(profile, profiles == null ? null : profiles.Single().DisplayName);
        }

        [Fact]
        public void SdkRetryWrapperRetriesTransientErrorsOnce()
        {
            // Each transient exception is retried once. If only the first call throws, the second
            // succeeds and the wrapper returns (2 calls). If every call throws, the same exception
            // instance reaches the caller after 2 calls.
            foreach (Exception transient in new Exception[] { new TimeoutException(), new InconsistentDataException("retry") })
            {
                int calls = 0;
                SecureReferenceCommon.ExceptionWrapperSdkRetry((o, e) => { if (++calls == 1) { throw transient; } }, null, null);
                Assert.Equal(2, calls);

                calls = 0;
                Assert.Same(transient, Assert.ThrowsAny<Exception>(() =>
                    SecureReferenceCommon.ExceptionWrapperSdkRetry((o, e) => { calls++; throw transient; }, null, null)));
                Assert.Equal(2, calls);
            }

            int other = 0;
            // Any other exception is passed on at once, after a single call.
            Assert.Throws<InvalidOperationException>(() =>
                SecureReferenceCommon.ExceptionWrapperSdkRetry((o, e) => { other++; throw new InvalidOperationException(); }, null, null));
            Assert.Equal(1, other);

            // A disconnect while the group is connected again is retried once; with no group it
            // reaches the caller.
            ManagementGroup mg = TestGroup.Connect();
            int disconnected = 0;
            // With a connected group, the disconnect is retried once and the second call succeeds.
            SecureReferenceCommon.ExceptionWrapperSdkRetry((o, e) => { if (++disconnected == 1) { throw new ServerDisconnectedException("gone"); } }, null, mg);
            Assert.Equal(2, disconnected);
            Assert.Throws<ServerDisconnectedException>(() =>
                SecureReferenceCommon.ExceptionWrapperSdkRetry((o, e) => { throw new ServerDisconnectedException("gone"); }, null, null));
        }

        [Fact]
        public void HexParserSkipsPairsThatAreNotHex()
        {
            // Pairs are read two characters at a time, in either case: "0A0bFF" gives 0A, 0B, FF.
            Assert.Equal(new byte[] { 0x0A, 0x0B, 0xFF }, SecureReferenceCommon.GetByteArrayFromHexString("0A0bFF"));
            // The array has length/2 slots, and a skipped pair leaves no byte: "zz" is dropped, 01
            // fills the first slot and the last stays 0.
            Assert.Equal(new byte[] { 0x01, 0x00 }, SecureReferenceCommon.GetByteArrayFromHexString("zz01"));
            // An odd final character is ignored: "0A0" gives one byte.
            Assert.Equal(new byte[] { 0x0A }, SecureReferenceCommon.GetByteArrayFromHexString("0A0"));
        }

        [Fact]
        public void MhtmlPutsTheDocumentBeforeThePartsBetweenBoundaries()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mht");
            MhtmlDocument doc = new MhtmlDocument(path, "sender", "subject", "B", new DateTime(2026, 1, 2));
            // A document with no root part writes nothing, even before parts are added.
            Assert.Equal(string.Empty, doc.ToString());

            // The part is added before Document is set, yet the document is still written first.
            doc.AddPart(new MhtmlPart("text/plain", "8bit", "first", "one"));
            doc.Document = new MhtmlPart("main.htm", "<p>\u00e9</p>");
            string text = doc.ToString();

            Assert.StartsWith("From: <sender>\r\nSubject: subject\r\n", text);
            Assert.Contains("boundary=\"==_NextPart_B\"", text);
            // Lines between parts end with Environment.NewLine, while the header lines inside a
            // part end with "\r\n".
            string newLine = Environment.NewLine;
            // The document is the first part, the root that readers display.
            Assert.Contains(
                "--==_NextPart_B" + newLine + "Content-Type: text/html; encoding=utf-8; charset=UTF-8\r\nContent-Transfer-Encoding: base64\r\nContent-Location: main.htm\r\n\r\n" + Convert.ToBase64String(Encoding.UTF8.GetBytes("<p>\u00e9</p>")) + newLine + "--==_NextPart_B" + newLine,
                text);
            Assert.True(text.IndexOf("Content-Location: main.htm") < text.IndexOf("Content-Location: first"));
            // The last part is followed by a blank line and the closing boundary with its trailing
            // "--".
            Assert.EndsWith("Content-Type: text/plain\r\nContent-Transfer-Encoding: 8bit\r\nContent-Location: first\r\n\r\none" + newLine + newLine + "--==_NextPart_B--", text);

            // Save writes exactly the ToString text; Dispose then deletes the file.
            doc.Save();
            Assert.Equal(text, File.ReadAllText(path));
            doc.Dispose();
            Assert.False(File.Exists(path));
        }
    }
}
