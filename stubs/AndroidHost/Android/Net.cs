// Stand-in for Mono.Android's Xamarin.Android.Net.AndroidClientHandler: HTTP as the device sends
// it, with the device's failures (a WebException naming ConnectFailure or NameResolutionFailure
// inside the HttpRequestException).
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Xamarin.Android.Net
{
    public class AndroidClientHandler : HttpClientHandler
    {
        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            try
            {
                // Sends through .NET's own HttpClientHandler sockets in this stub, unlike the real
                // AndroidClientHandler, which goes through Java's HttpURLConnection.
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }
            catch (HttpRequestException e) when (e.InnerException is SocketException socket)
            {
                bool name = socket.SocketErrorCode == SocketError.HostNotFound || socket.SocketErrorCode == SocketError.TryAgain || socket.SocketErrorCode == SocketError.NoData;
                var status = name ? WebExceptionStatus.NameResolutionFailure : WebExceptionStatus.ConnectFailure;
                throw new HttpRequestException(e.Message, new WebException("Error: " + status + " (" + socket.Message + ")", status));
            }
        }
    }
}
