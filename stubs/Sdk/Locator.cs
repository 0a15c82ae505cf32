// Stand-in for the Zenmetor geolocation locator, which would ask a geolocation service where the device is.
namespace Zenmetor.Geolocation
{
    /// <summary>
    /// Finds where the device is through the geolocation service at the given URL; the stand-in
    /// calls no service, so Start only marks it running.
    /// </summary>
    public class Locator
    {
        public string ServiceUrl { get; private set; }

        public bool IsRunning { get; private set; }

        public Locator(string serviceUrl)
        {
            ServiceUrl = serviceUrl;
        }

        public void Start()
        {
            IsRunning = true;
        }
    }
}
