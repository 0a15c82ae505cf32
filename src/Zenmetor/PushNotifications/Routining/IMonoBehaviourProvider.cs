/*
 * Exposes a MonoBehaviour instance and a Release method that takes no arguments.
 */
using UnityEngine;

namespace Zenmetor.PushNotifications.Routining
{
    public interface IMonoBehaviourProvider
    {
        MonoBehaviour monoBehaviour { get; }
        void Release();
    }
}
