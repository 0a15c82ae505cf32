/*
 * Declares one method, Init, which returns an IProviderImpl.
 */
using Zenmetor.VideoAds.Providers;

namespace Zenmetor.VideoAds
{
    public interface IProvider
    {
        IProviderImpl Init();
    }
}
