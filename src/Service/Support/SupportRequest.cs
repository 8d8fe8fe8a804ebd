/*
 * Names the device and the file paths to bundle for support.
 */
namespace MegaTron.Service.Support
{
    public class SupportRequest
    {
        public string DeviceID { get; set; }
        public string[] Files { get; set; }

        public SupportRequest()
        {
        }
    }
}
