namespace MegaTron.Service.MegaTronConfig {
    /// <summary>
    /// Read access to configuration, limited to the downloader tenant.
    /// </summary>
    public interface IMegaTronConfigService {
        
        /// <summary>
        /// Gets downloader tenant.
        /// </summary>
        string GetTenant();
    }
}
