/*
 * Defines the payloads for hardware, run-control and reconfiguration notifications, and topic
 * classes that bind each of six payload types to the CompositeEvent bases. EventsProxy holds one
 * .NET event per kind. A producer calls one of the ...Occurred methods, which invokes whatever
 * handler is attached, passing a null sender. The Subscribe and Unsubscribe methods attach and
 * detach that handler. All of EventsProxy's events and methods are internal, so only code in the
 * same assembly can wire or raise them.
 */
using System;
using Intel.DAL.Common;
using Intel.DAL.Common.BinaryUtilities;
using Intel.Composite.Interface;

namespace Intel.DAL.Services.CommandsLibrary.Common
{
    [Serializable]
    public class HardwareEventArgs : EventArgs
    {
        /// <summary>
        /// Carry the event code, the debug port it concerns and a BitData value; all are public
        /// fields set by the constructor.
        /// </summary>
        public int iEvent;
        public int iDebugPort;
        public BitData PModeValue;

        public HardwareEventArgs(int e, int port, BitData pmodeValue)
        {
            iEvent = e;
            iDebugPort = port;
            PModeValue = pmodeValue;
        }
    }

    [Serializable]
    public class RunControlEventArgs : EventArgs
    {
        /// <summary>
        /// Identify the event and where it happened, by debug port, scan chain and device ID.
        /// </summary>
        public int iEvent;
        public int iDebugPort;
        public int iScanChain;
        public int iDeviceID;

        public RunControlEventArgs(int e, int port, int chain, int device)
        {
            iEvent = e;
            iDebugPort = port;
            iScanChain = chain;
            iDeviceID = device;
        }
    }

    [Serializable]
    public class ReconfigEventArgs : EventArgs
    {
        public int iEvent;
        public int iDebugPort;
        public bool deviceTreesChanged;

        /// <summary>
        /// treesChanged is stored as deviceTreesChanged so that handlers can tell whether the
        /// device trees changed.
        /// </summary>
        public ReconfigEventArgs(int e, int port, bool treesChanged)
        {
            iEvent = e;
            iDebugPort = port;
            deviceTreesChanged = treesChanged;
        }
    }

    /// <summary>
    /// Binds CompositeEvent to HardwareEventArgs. The topic classes below likewise add nothing
    /// beyond choosing the payload type and a public parameterless constructor.
    /// </summary>
    [Serializable]
    public class HardwareEventTopic : CompositeEvent<HardwareEventArgs>
    {
        public HardwareEventTopic() : base() {}
    }

    [Serializable]
    public class RunControlEventTopic : CompositeEvent<RunControlEventArgs>
    {
        public RunControlEventTopic() : base() { }
    }

    [Serializable]
    public class BreakEventTopic : CompositeEvent<BreakEventArgs>
    {
        public BreakEventTopic() : base() { }
    }

    /// <summary>
    /// Unlike the other topics, this one derives from SyncCompositeEvent rather than
    /// CompositeEvent.
    /// </summary>
    [Serializable]
    public class ReconfigEventTopic : SyncCompositeEvent<ReconfigEventArgs>
    {
        public ReconfigEventTopic() : base() { }
    }

    [Serializable]
    public class ErrorEventTopic : CompositeEvent<ErrorEventArgs>
    {
        public ErrorEventTopic() : base() { }
    }

    [Serializable]
    public class MessageEventTopic : CompositeEvent<MessageEventArgs>
    {
        public MessageEventTopic() : base() { }
    }

    /// <summary>
    /// The events are fields of this object, so the proxy itself holds the handler lists. Through
    /// its Subscribe methods, each event kind gets at most one handler.
    /// </summary>
    [Serializable]
    public class EventsProxy
    {
        // declare all events
        internal event System.EventHandler<HardwareEventArgs> _hardwareEvents;
        internal event System.EventHandler<RunControlEventArgs> _runControlEvents;
        internal event System.EventHandler<ReconfigEventArgs> _reconfigEvents;
        internal event System.EventHandler<BreakEventArgs> _breakEvents;
        internal event System.EventHandler<ErrorEventArgs> _errorEvents;
        internal event System.EventHandler<MessageEventArgs> _messageEvents;

        // subscription methods for all events
        internal void SubscribeHardwareEvents(EventHandler<HardwareEventArgs> handler)
        {
            // Attaches the handler only when none is attached yet. A second subscriber is ignored
            // until the first one unsubscribes, and each Subscribe method below follows the same
            // rule.
            if (_hardwareEvents == null)
            {
                _hardwareEvents += handler;
            }
        }

        internal void SubscribeRunControlEvents(EventHandler<RunControlEventArgs> handler)
        {
            if (_runControlEvents == null)
            {
                _runControlEvents += handler;
            }
        }

        internal void SubscribeReconfigEvents(EventHandler<ReconfigEventArgs> handler)
        {
            if (_reconfigEvents == null)
            {
                _reconfigEvents += handler;
            }
        }

        internal void SubscribeBreakEvents(EventHandler<BreakEventArgs> handler)
        {
            if (_breakEvents == null)
            {
                _breakEvents += handler;
            }
        }

        internal void SubscribeErrorEvents(EventHandler<ErrorEventArgs> handler)
        {
            if (_errorEvents == null)
            {
                _errorEvents += handler;
            }
        }

        internal void SubscribeMessageEvents(EventHandler<MessageEventArgs> handler)
        {
            if (_messageEvents == null)
            {
                _messageEvents += handler;
            }
        }

        // unsubscription methods for all events
        internal void UnsubscribeHardwareEvents(EventHandler<HardwareEventArgs> handler)
        {
            // Detaching is guarded by a null check. Removing a handler that is not attached leaves
            // the event unchanged, as delegate removal does.
            if (_hardwareEvents != null)
            {
                _hardwareEvents -= handler;
            }
        }

        internal void UnsubscribeRunControlEvents(EventHandler<RunControlEventArgs> handler)
        {
            if (_runControlEvents != null)
            {
                _runControlEvents -= handler;
            }
        }

        internal void UnsubscribeReconfigEvents(EventHandler<ReconfigEventArgs> handler)
        {
            if (_reconfigEvents != null)
            {
                _reconfigEvents -= handler;
            }
        }

        internal void UnsubscribeBreakEvents(EventHandler<BreakEventArgs> handler)
        {
            if (_breakEvents != null)
            {
                _breakEvents -= handler;
            }
        }

        internal void UnsubscribeErrorEvents(EventHandler<ErrorEventArgs> handler)
        {
            if (_errorEvents != null)
            {
                _errorEvents -= handler;
            }
        }

        internal void UnsubscribeMessageEvents(EventHandler<MessageEventArgs> handler)
        {
            if (_messageEvents != null)
            {
                _messageEvents -= handler;
            }
        }

        // methods to push event to all subscribers
        internal void RunControlEventOccurred(RunControlEventArgs e)
        {
            // Raises the event synchronously on the caller's thread with a null sender, so
            // handlers must rely on the arguments alone. With no handler attached, the event is
            // dropped.
            if (_runControlEvents != null)
            {
                _runControlEvents(null, e);
            }
        }

        internal void HardwareEventOccurred(HardwareEventArgs e)
        {
            if (_hardwareEvents != null)
            {
                _hardwareEvents(null, e);
            }
        }

        internal void ReconfigEventOccurred(ReconfigEventArgs e)
        {
            if (_reconfigEvents != null)
            {
                _reconfigEvents(null, e);
            }
        }

        internal void BreakEventOccurred(BreakEventArgs e)
        {
            if (_breakEvents != null)
            {
                _breakEvents(null, e);
            }
        }

        internal void ErrorEventOccurred(ErrorEventArgs e)
        {
            if (_errorEvents != null)
            {
                _errorEvents(null, e);
            }
        }

        internal void MessageEventOccurred(MessageEventArgs e)
        {
            if (_messageEvents != null)
            {
                _messageEvents(null, e);
            }
        }
    }
}
