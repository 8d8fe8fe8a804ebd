/*
 * Posts crash data as JSON to a configured endpoint using HTTP basic authentication. The
 * constructor reads the options value once and logs each entry from ToLog between two banner
 * lines. PostCrashLogsAsync then takes the target address and credentials from that stored
 * configuration on every call. Each call creates and disposes its own HttpClient.
 */
using MegaTron.configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace MegaTron.Service.Crash
{
    public class CrashService : ICrashService
    {
        private readonly CrashServiceConfiguration _config;
        private readonly ILogger _log;

        public CrashService(IOptions<CrashServiceConfiguration> config, ILogger<CrashService> logger)
        {
            logger.LogInformation("--> CrashService()");

            _config = config.Value;
            _log = logger;

            _log.LogInformation("--- ++++++++++ CRASH SERVICE CONFIGURATION ++++++++++");

            foreach (var item in _config.ToLog())
            {
                _log.LogInformation($"--- {item}");
            }

            _log.LogInformation("--- ---------- CRASH SERVICE CONFIGURATION ----------");

            logger.LogInformation("<-- CrashService()");
        }

        public async Task PostCrashLogsAsync(object content)
        {
            _log.LogInformation("--> PostCrashLogsAsync()");

            using (HttpClient httpClient = new HttpClient())
            {
                using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod("POST"), _config.CrashCan))
                {
                    var json = JsonSerializer.Serialize(content);

                    // Basic authentication sends base64 of "user:password" as ASCII bytes, e.g.
                    // user "a" and password "b" give "a:b", which encodes to "YTpi".
                    var credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{_config.Username}:{_config.Password}"));

                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);

                    using (var stringContent = new StringContent(json, Encoding.UTF8, "application/json"))
                    {
                        _log.LogInformation($"--- CrashCan [{_config.CrashCan}]");
                        _log.LogInformation($"--- Content [{json}]");

                        request.Content = stringContent;

                        // ResponseHeadersRead lets SendAsync return once headers arrive; only the
                        // status code is logged and the body is never read. The new
                        // CancellationToken means the send cannot be cancelled. Nothing here
                        // catches exceptions, so network or configuration errors reach the caller.
                        using (HttpResponseMessage httpResponse = await httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead, new CancellationToken()).ConfigureAwait(false))
                        {
                            _log.LogInformation($"--- Response [{httpResponse.StatusCode}]");
                        }
                    }
                }
            }


            _log.LogInformation("<-- PostCrashLogsAsync()");
        }
    }
}
