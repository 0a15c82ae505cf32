/*
 * Declares adding and removing parameterless Action handlers, as a stand-alone event.
 */
using System;

namespace Zenmetor.SoundManager.Internals
{
    public interface IEvent
    {
        void AddHandler(Action handler);
        void RemoveHandler(Action handler);
    }
}
