// Stand-in for the Steam client API (Steamworks): a plain stand-in for CallResult<T> and
// Callback<T>. Results of asynchronous calls are queued and handed out on the next frame by the
// SteamManager component, which the dispatcher creates on first use, as the client hands them out
// when the game pumps its callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Steamworks
{
    /// <summary>Receives the result of one asynchronous call: the one given to Set last.</summary>
    public sealed class CallResult<T> : CallbackDispatcher.ICallResult
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private readonly APIDispatchDelegate _func;
        private SteamAPICall_t _call = SteamAPICall_t.Invalid;

        private CallResult(APIDispatchDelegate func)
        {
            _func = func;
        }

        public static CallResult<T> Create(APIDispatchDelegate func)
        {
            return new CallResult<T>(func);
        }

        /// <summary>Waits for this call's result instead of any earlier one, for the handler given to Create.</summary>
        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            CallbackDispatcher.Forget(_call, this);
            _call = hAPICall;
            CallbackDispatcher.Await(hAPICall, this);
        }

        void CallbackDispatcher.ICallResult.Deliver(object result, bool ioFailure)
        {
            _call = SteamAPICall_t.Invalid;
            _func((T)result, ioFailure);
        }
    }

    /// <summary>Receives every broadcast of its kind for as long as it lives.</summary>
    public sealed class Callback<T> : CallbackDispatcher.ICallback
    {
        public delegate void DispatchDelegate(T param);

        private readonly DispatchDelegate _func;

        private Callback(DispatchDelegate func)
        {
            _func = func;
        }

        public static Callback<T> Create(DispatchDelegate func)
        {
            var callback = new Callback<T>(func);
            CallbackDispatcher.Listen(callback);
            return callback;
        }

        Type CallbackDispatcher.ICallback.Kind
        {
            get { return typeof(T); }
        }

        void CallbackDispatcher.ICallback.Deliver(object result)
        {
            _func?.Invoke((T)result);
        }
    }

    /// <summary>The queue of results that the stand-in client has ready, handed out once a frame.</summary>
    internal static class CallbackDispatcher
    {
        internal interface ICallResult
        {
            void Deliver(object result, bool ioFailure);
        }

        internal interface ICallback
        {
            Type Kind { get; }

            void Deliver(object result);
        }

        private struct Ready
        {
            public ulong call;
            public object result;
        }

        private static ulong _lastCall;
        private static readonly Dictionary<ulong, ICallResult> _awaiting = new Dictionary<ulong, ICallResult>();
        private static readonly List<ICallback> _listeners = new List<ICallback>();
        private static List<Ready> _ready = new List<Ready>();
        private static SteamManager _pump;

        /// <summary>Starts an asynchronous call whose result is ready at once; the caller gets its ticket.</summary>
        internal static SteamAPICall_t Complete(object result)
        {
            EnsurePump();
            var call = new SteamAPICall_t(++_lastCall);
            _ready.Add(new Ready { call = call.m_SteamAPICall, result = result });
            return call;
        }

        /// <summary>Queues a result for every Callback of its kind.</summary>
        internal static void Broadcast(object result)
        {
            EnsurePump();
            _ready.Add(new Ready { call = 0, result = result });
        }

        internal static void Await(SteamAPICall_t call, ICallResult receiver)
        {
            if (call.m_SteamAPICall != 0)
                _awaiting[call.m_SteamAPICall] = receiver;
        }

        internal static void Forget(SteamAPICall_t call, ICallResult receiver)
        {
            if (_awaiting.TryGetValue(call.m_SteamAPICall, out ICallResult current) && current == receiver)
                _awaiting.Remove(call.m_SteamAPICall);
        }

        internal static void Listen(ICallback callback)
        {
            _listeners.Add(callback);
        }

        /// <summary>
        /// The client's callbacks are pumped by a SteamManager kept across scenes. When the engine
        /// has dropped it (a new start of the player), the results queued for the old one go too.
        /// </summary>
        private static void EnsurePump()
        {
            if (_pump != null)
                return;
            _ready.Clear();
            _awaiting.Clear();
            var go = new GameObject("SteamManager");
            UnityEngine.Object.DontDestroyOnLoad(go);
            _pump = go.AddComponent<SteamManager>();
        }

        /// <summary>
        /// Hands out the results queued before this frame; results of calls made by the handlers
        /// wait for the next.
        /// </summary>
        internal static void RunCallbacks()
        {
            List<Ready> due = _ready;
            _ready = new List<Ready>();
            foreach (Ready ready in due)
            {
                if (ready.call != 0)
                {
                    if (_awaiting.TryGetValue(ready.call, out ICallResult receiver))
                    {
                        _awaiting.Remove(ready.call);
                        receiver.Deliver(ready.result, false);
                    }
                }
                else
                {
                    foreach (ICallback listener in _listeners.ToArray())
                    {
                        if (listener.Kind == ready.result.GetType())
                            listener.Deliver(ready.result);
                    }
                }
            }
        }
    }
}
