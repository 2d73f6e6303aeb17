using System;
using System.Collections.Generic;
using System.Security.Permissions;

using Microsoft.EnterpriseManagement;
using Microsoft.EnterpriseManagement.Common;
using Microsoft.EnterpriseManagement.Configuration;
using Microsoft.EnterpriseManagement.Monitoring;

namespace OpsMgr.Tools.SecureReference
{
    partial class SecureReferenceCommon
    {

        /// <summary>
        /// Outputs a list of string objects to stdout
        /// </summary>
        /// <param name="list">List of strings to display</param>
        public void OutputList(List<string> list)
        {
            foreach (string s in list)
            {
                Console.WriteLine(s);
            }
        }

        /// <summary>
        /// Outputs a list of objects with a ToString() method to stdout
        /// </summary>
        /// <param name="list">List of object to display</param>
        public void OutputList(List<Object> list)
        {
            foreach (Object o in list)
            {
                // A null element throws a NullReferenceException and stops output at that point.
                Console.WriteLine(o.ToString());
            }
        }

        /// <summary>
        /// Outputs a string to stdout and flushes the buffer
        /// </summary>
        /// <param name="message"></param>
        public void UpdateLabel(string message)
        {
            // Writes without a newline so progress text can stay on one line, and flushes so the
            // text appears before the next step finishes.
            Console.Write(message);
            Console.Out.Flush();
        }
    }
}
