/*
 * Platform service that creates the HttpClientHandler through its single method.
 */
using System.Net.Http;

namespace ValteTo.Interfaces
{
    public interface IHTTPClientHandlerCreationService
    {
        HttpClientHandler GetInsecureHandler2();
    }
}
