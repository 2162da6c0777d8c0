/*
 * Reports a lookup's outcome: the found IP, port and HTTPS support, an error code, or an
 * exception.
 */
namespace ValteTo.Interfaces
{
    public interface IDDNSLookupCallback
    {
        void OnSuccessFindIP(string ip, string port, bool isHttpsSupport);
        void OnFailedFindIP(int error);
        void OnInnerExceptionFindIP();
    }
}
