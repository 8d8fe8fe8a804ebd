/*
 * Exposes the tenant from bound MegaTronConfiguration options. The constructor reads the options
 * value once, so GetTenant returns that snapshot and logs it on every call.
 */
using MegaTron.configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace MegaTron.Service.MegaTronConfig
{
    public class MegaTronConfigService : IMegaTronConfigService
    {
        private readonly MegaTronConfiguration _config;
        private readonly ILogger _log;

        public MegaTronConfigService(IOptions<MegaTronConfiguration> config, ILogger<MegaTronConfigService> logger)
        {
            logger.LogInformation($"<-> MegaTronConfigService()");

            _config = config.Value;
            _log = logger;
        }

        public string GetTenant()
        {
            _log.LogInformation($"<-> GetTenant() => [{_config.Tenant}]");

            return _config.Tenant;
        }
    }
}
