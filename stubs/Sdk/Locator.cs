// Stand-in for the Zenmetor geolocation locator, which would ask a geolocation service where the device is.
namespace Zenmetor.Geolocation
{
    /// <summary>
    /// Finds where the device is through the geolocation service at the given URL; the stand-in
    /// calls no service, so Start only marks it running.
    /// </summary>
    public class Locator
    {
        readonly string serviceUrl;
        bool running;

        public Locator(string serviceUrl)
        {
            this.serviceUrl = serviceUrl;
        }

        public void Start()
        {
            running = true;
        }
    }
}
