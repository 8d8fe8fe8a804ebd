/*
 * Outcome of one support request: the original request, the HTTP status, any error message and the
 * zip path used.
 */
using System.Net;

namespace MegaTron.Service.Support
{
    public class SupportResult
    {
        public SupportRequest Request { get; private set; }
        public HttpStatusCode StatusCode { get; set; }
        public string Error { get; set; }
        public string File { get; set; }

        public SupportResult(SupportRequest request)
        {
            Request = request;
        }
    }
}
