// Stand-in for the U3D.Threading asset's Dispatcher: work handed to ToMainThread runs on the
// player loop's thread, on the next frame (EngineLoop.RunOnMainThread).
using System;
using UnityEngine;

namespace U3D.Threading
{
    public class Dispatcher
    {
        static readonly Dispatcher _instance = new Dispatcher();
        public static Dispatcher instance => _instance;

        public void ToMainThread(Action action) { if (action != null) EngineLoop.RunOnMainThread(action); }
    }
}
