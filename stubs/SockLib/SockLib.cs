// Stand-in for the studio's own SockLib (unpublished; written from its callers): its Singleton<T>
// accessor, which reaches the same object as the game's own Singleton<T> (the T standing in the
// scene, else one made on a new object), and its copy of the U3D.Threading dispatcher, which
// shares the player loop's queue.
using System;
using UnityEngine;

namespace SockLib
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        static T _instance;
        static readonly object _lock = new object();

        public static T Instance
        {
            get
            {
                lock (_lock)
                {
                    if (_instance == null) _instance = (T)FindObjectOfType(typeof(T));
                    if (_instance == null)
                    {
                        var singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T);
                        DontDestroyOnLoad(singleton);
                    }
                    return _instance;
                }
            }
        }
    }
}

namespace SockLib.U3D.Threading
{
    public class Dispatcher
    {
        static readonly Dispatcher _instance = new Dispatcher();
        public static Dispatcher instance => _instance;

        public void ToMainThread(Action action) => global::U3D.Threading.Dispatcher.instance.ToMainThread(action);
    }
}
