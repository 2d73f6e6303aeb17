// Stand-in for the management-group SDK: ids of management pack elements.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Microsoft.EnterpriseManagement.Mom.Internal
{
    public static class IdUtil
    {
        /// <summary>
        /// A stable id for an element, derived from the pack's name and key token and the element's
        /// name: the first 16 bytes of their SHA-1 hash.
        /// </summary>
        public static Guid GetMPObjectIdAsGuid(string managementPackName, string keyToken, string name)
        {
            using (SHA1 sha = SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(managementPackName + "\n" + keyToken + "\n" + name));
                byte[] id = new byte[16];
                Array.Copy(hash, id, id.Length);
                return new Guid(id);
            }
        }
    }
}
