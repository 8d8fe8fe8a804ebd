/*
 * Does two jobs. The lower-case methods only log and raise events, and subscribers carry out the
 * restart, exit, minimize, UI enabling or support request. ProcessSupportRequest does the real
 * work: it zips the requested files in memory, writes the archive to the temp folder under the
 * device ID, uploads it as a multipart form with basic authentication, then deletes it. Errors in
 * either step are caught and stored in the returned SupportResult as BadRequest with the exception
 * message, never thrown. Configuration is read once in the constructor and its entries are logged.
 */
using MegaTron.configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace MegaTron.Service.Support
{
    public class SupportService : ISupportService, IPrivateSupportService, IPublicSupportService
    {
        public event EventHandler SupportRequestEvent;
        public event EventHandler RestartMegatronEvent;
        public event EventHandler ExitMegatronEvent;
        public event EventHandler MinimizeMegatronEvent;
        public event EventHandler EnableUIControlEvent;

        private readonly SupportServiceConfiguration _config;
        private readonly ILogger _log;

        public SupportService(IOptions<SupportServiceConfiguration> config, ILogger<SupportService> logger)
        {
            logger.LogInformation("--> SupportService()");

            _config = config.Value;
            _log = logger;

            _log.LogInformation("--- ++++++++++ SUPPORT SERVICE CONFIGURATION ++++++++++");

            foreach (var item in _config.ToLog())
            {
                _log.LogInformation($"--- {item}");
            }

            _log.LogInformation("--- ---------- SUPPORT SERVICE CONFIGURATION ----------");

            logger.LogInformation("<-- SupportService()");
        }

        public void sendLogFiles()
        {
            _log.LogInformation($"<-> sendLogFiles()");

            FireSupportRequestEvent();
        }

        public void restartMegatron()
        {
            _log.LogInformation($"<-> restartMegatron()");

            FireRestartMegatronEvent();
        }

        public void exitMegatron()
        {
            _log.LogInformation($"<-> exitMegatron()");

            FireExitMegatronEvent();
        }

        public void minimizeMegatron()
        {
            _log.LogInformation($"<-> minimizeMegatron()");

            FireMinimizeMegatronEvent();
        }

        public void enableUIControl()
        {
            _log.LogInformation($"<-> enableUIControl()");

            FireEnableUIControlEvent();
        }

        /// <summary>
        /// A null Files array or an unreadable file falls into the catch, so the caller gets
        /// BadRequest and the message instead of an exception.
        /// </summary>
        public async Task<SupportResult> ProcessSupportRequest(SupportRequest request)
        {
            _log.LogInformation($"--> ProcessSupportRequest()");

            var result = new SupportResult(request);

            try
            {
                // GetTempPath ends with a separator, so plain concatenation gives a valid path.
                // For ID "abc" the file is "<temp>abc.zip", and SendLogFile later recovers "abc"
                // from that name.
                result.File = Path.GetTempPath() + request.DeviceID + ".zip";

                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // leaveOpen is true, so disposing the archive writes the zip's central
                    // directory without closing memoryStream, which is still read below.
                    using (ZipArchive archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                    {
                        foreach (var file in request.Files)
                        {
                            // Entries keep only the file name, so two paths with the same name
                            // produce two entries with the same name.
                            ZipArchiveEntry zipArchiveEntry = archive.CreateEntry(Path.GetFileName(file));
                            using (Stream entryStream = zipArchiveEntry.Open())
                            {
                                // FileShare.ReadWrite allows reading a file that another writer
                                // still holds open.
                                using (FileStream originalFileStream = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                                {
                                    originalFileStream.Seek(0, SeekOrigin.Begin);
                                    await originalFileStream.CopyToAsync(entryStream);
                                }
                            }
                        }
                    }

                    // This runs only after the archive's using block has ended, because the zip is
                    // complete in memory only then. FileMode.Create overwrites a leftover zip of
                    // the same name.
                    using (FileStream fileStream = new FileStream(result.File, FileMode.Create))
                    {
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        memoryStream.CopyTo(fileStream);
                    }
                }

                // SendLogFile catches its own errors, so the delete below still runs after a
                // failed upload.
                await SendLogFile(result);

                File.Delete(result.File);
            }
            catch (Exception e)
            {
                result.StatusCode = HttpStatusCode.BadRequest;
                result.Error = e.Message;

                _log.LogWarning($"--- Error [{e.Message}]");
            }

            _log.LogInformation($"<-- ProcessSupportRequest()");

            return result;
        }

        /// <summary>
        /// Sets result.StatusCode from the server's reply, including non-success codes, since
        /// PostAsync does not throw on them. On any exception it sets BadRequest and Error instead.
        /// </summary>
        private async Task SendLogFile(SupportResult result)
        {
            _log.LogInformation($"--> SendLogFile({result.File})");

            try
            {
                // A null LogFileCan becomes an empty string, which makes the Uri constructor throw
                // UriFormatException; the catch below turns that into BadRequest.
                Uri logFileCan = new Uri(_config.LogFileCan ?? "");

                using (HttpClient client = new HttpClient())
                {
                    using (FileStream fileStream = File.Open(result.File, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        using (var form = new MultipartFormDataContent())
                        {
                            fileStream.Seek(0, SeekOrigin.Begin);

                            var credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{_config.Username}:{_config.Password}"));

                            client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);

                            // The deviceID field is the zip name without ".zip", i.e. the
                            // request's DeviceID.
                            var deviceId = new StringContent(Path.GetFileNameWithoutExtension(result.File));
                            var log = new StreamContent(fileStream);

                            form.Add(deviceId, "deviceID");
                            form.Add(log, "log", Path.GetFileName(result.File));

                            var response = await client.PostAsync(logFileCan, form);

                            _log.LogInformation($"--- Response [{response.StatusCode}]");

                            result.StatusCode = response.StatusCode;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                result.StatusCode = HttpStatusCode.BadRequest;
                result.Error = e.Message;

                _log.LogWarning($"--- Error [{e.Message}]");
            }

            _log.LogInformation($"<-- SendLogFile()");
        }

        private void FireSupportRequestEvent()
        {
            SupportRequestEvent?.Invoke(this, EventArgs.Empty);
        }

        private void FireRestartMegatronEvent()
        {
            RestartMegatronEvent?.Invoke(this, EventArgs.Empty);
        }

        private void FireExitMegatronEvent()
        {
            ExitMegatronEvent?.Invoke(this, EventArgs.Empty);
        }

        private void FireMinimizeMegatronEvent()
        {
            MinimizeMegatronEvent?.Invoke(this, EventArgs.Empty);
        }

        private void FireEnableUIControlEvent()
        {
            EnableUIControlEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
