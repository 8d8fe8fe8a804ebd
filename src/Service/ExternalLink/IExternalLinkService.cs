namespace MegaTron.Service.ExternalLink
{
    /// <summary>
    /// The external link service as the app and the UI see it.
    /// </summary>
    public interface IExternalLinkService : IPrivateExternalLinkService, IPublicExternalLinkService
    {
    }
}
