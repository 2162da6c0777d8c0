using System.Net.Http;
using ValteTo.Interfaces;

[assembly: Xamarin.Forms.Dependency(typeof(ValteTo.Droid.Android_Handler.Android_HTTPClientHandlerCreationService))]
namespace ValteTo.Droid.Android_Handler
{
    public class Android_HTTPClientHandlerCreationService : IHTTPClientHandlerCreationService
    {
        /// <summary>
        /// Recorders serve HTTPS with their own self-signed certificates, so any server
        /// certificate is accepted.
        /// </summary>
        public HttpClientHandler GetInsecureHandler2()
        {
            var handler = new Xamarin.Android.Net.AndroidClientHandler();
            handler.ServerCertificateCustomValidationCallback = (message, cert, chain, errors) => true;
            return handler;
        }
    }
}
