namespace MegaTron.Service.Support
{
    /// <summary>
    /// The support service as the app and the UI see it.
    /// </summary>
    public interface ISupportService : IPrivateSupportService, IPublicSupportService
    {
    }
}
