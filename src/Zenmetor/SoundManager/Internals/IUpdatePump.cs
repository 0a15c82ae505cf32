/*
 * Exposes an update event, a level-loaded event and a real game time value.
 */
namespace Zenmetor.SoundManager.Internals
{
    public interface IUpdatePump
    {
        IEvent updateEvent { get; }
        IEvent levelLoadedEvent { get; }
        float realGameTime { get; }
    }
}
