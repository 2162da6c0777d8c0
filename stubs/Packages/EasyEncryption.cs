// Stand-in for the EasyEncryption package: the MD5 hex digest the app sends as login accounts.
using System.Text;

namespace EasyEncryption
{
    public static class MD5
    {
        public static string ComputeMD5Hash(string input)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(input)))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
