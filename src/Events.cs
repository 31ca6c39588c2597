using System;
using System.Collections.Generic;

using Intel.Composite.Interface;
using Intel.DAL.MasterFrame;

namespace Intel.DAL.Services.CommandsLibrary.Common 
{
    /// <summary>
    /// The events that clients can subscribe to for notification about events that occur.
    /// 
    /// For each class of events (RunControl, Hardware, etc... ), 2 static methods are used 
    /// to subscribe/unsubscribe from receiving notifications of the events.  
    /// 
    ///     RunControlEventsSubscribe(EventHandler<RunControlEventArgs>)
    ///     RunControlEventsUnsubscribe(EventHandler<RunControlEventArgs>)
    ///     
    /// Subscription for each type of event is done by calling the appropriate Subscribe() method directly, passing a reference to the method in the client that should be notified (in the case of the elements above, RunControlEventsSubscribe passing a reference the the event handler in the client that should be notified when a RunControl event occurs).
    /// 
    /// Unsubscribing for each type of event is done by calling the appropriate Unsubscribe() method directly, 
    /// passing a reference to the method in the client that currently received notification.
    /// 
    /// </summary> 
    public static class Events
    {
        #region Private data
        /// <summary>
        /// Created on first use by _GetEventHandler and shared by every subscription of every event
        /// class; only Reinitialize clears it.
        /// </summary>
        private static EventsProxy _eventsHandler;
        /// <summary>
        /// How many subscriptions each event topic of each Commands Library instance holds.
        /// </summary>
        private static readonly Dictionary<Tuple<Type, ICmdLibControl>, int> _topicSubscriptions = new Dictionary<Tuple<Type, ICmdLibControl>, int>();
        #endregion

        #region Private Event Triggers

        #region Private RunControl events
        /// <summary>
        /// Client handlers for run-control events. The shared proxy forwards broker notifications
        /// to RunControlEventOccurred, which then raises this event to the clients.
        /// </summary>
        static event EventHandler<RunControlEventArgs> _runControlEvents;
        /// <summary>
        /// Forwards one notification to every client handler. It does nothing when no client is
        /// subscribed.
        /// </summary>
        private static void RunControlEventOccurred(object sender, RunControlEventArgs e)
        {
            // The event field is null once the last handler has been removed. Invoking it then
            // would throw.
            if (null != Events._runControlEvents)
                Events._runControlEvents(sender, e);
        }
        #endregion

        #region Private Hardware events
        /// <summary>
        /// Client handlers for hardware events. Delivery follows the same two-stage path: proxy,
        /// then static forwarder, then these handlers.
        /// </summary>
        static event EventHandler<HardwareEventArgs> _hardwareEvents;
        private static void HardwareEventOccurred(object sender, HardwareEventArgs e)
        {
            if (null != Events._hardwareEvents)
                Events._hardwareEvents(sender, e);
        }
        #endregion

        #region Private Reconfig events
        /// <summary>
        /// Client handlers for reconfiguration events. The sender and args are passed on unchanged
        /// from the proxy.
        /// </summary>
        static event EventHandler<ReconfigEventArgs> _reconfigEvents;
        private static void ReconfigEventOccurred(object sender, ReconfigEventArgs e)
        {
            if (null != _reconfigEvents)
                _reconfigEvents(sender, e);
        }
        #endregion

        #region Private Break events
        /// <summary>
        /// Client handlers for break events.
        /// </summary>
        static event EventHandler<BreakEventArgs> _breakEvents;

        private static void BreakEventOccurred(object sender, BreakEventArgs e)
        {
            if (null != _breakEvents)
                _breakEvents(sender, e);
        }
        #endregion

        #region Private Error events
        /// <summary>
        /// Client handlers for error events.
        /// </summary>
        static event EventHandler<ErrorEventArgs> _errorEvents;
        private static void ErrorEventOccurred(object sender, ErrorEventArgs e)
        {
            if (null != _errorEvents)
                _errorEvents(sender, e);
        }
        #endregion

        #region Private Message events
        /// <summary>
        /// Client handlers for message events.
        /// </summary>
        static event EventHandler<MessageEventArgs> _messageEvents;

        private static void MessageEventOccurred(object sender, MessageEventArgs e)
        {
            if (null != _messageEvents)
                _messageEvents(sender, e);
        }
        #endregion

        #endregion

        #region Private Event registration Methods
        /// <summary>
        /// Lazily creates the single proxy. After Reinitialize the next call builds a new one.
        /// </summary>
        static EventsProxy _GetEventHandler()
        {
            if (null == _eventsHandler)
                _eventsHandler = new EventsProxy();

            return _eventsHandler;
        }

        /// <summary>
        /// Adds change to the count of subscriptions to this topic of cmdsService and returns the
        /// new count.
        /// </summary>
        static int _CountTopicSubscriptions<TEventTopic>(ICmdLibControl cmdsService, int change)
        {
            var key = Tuple.Create(typeof(TEventTopic), cmdsService);
            int count;

            _topicSubscriptions.TryGetValue(key, out count);
            count += change;
            if (0 < count)
                _topicSubscriptions[key] = count;
            else
                _topicSubscriptions.Remove(key);

            return count;
        }

        /// <summary>
        /// Registers the proxy's forwarder with the topic for this Commands Library instance, on
        /// the first subscription to it only, so each event reaches the proxy once. When a master
        /// frame is given, it routes the registration. Otherwise the event broker is fetched from
        /// cmdsService's ServiceBroker.
        /// </summary>
        static void _Subscribe<TEventTopic, TPayload> (System.Action<TPayload> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
            where TEventTopic : CompositeEvent<TPayload>
        {
            if (1 < _CountTopicSubscriptions<TEventTopic>(cmdsService, 1))
                return;

            if(masterFrame != null)
                masterFrame.Subscribe<TEventTopic, TPayload, ICmdLibControl>(handler, cmdsService);
            else
            {
                // The discriminator scopes the topic to this cmdsService instance, so
                // notifications raised for another instance are not delivered here.
                var eventObject = cmdsService.ServiceBroker.GetService<IEventBroker>().GetEventByDiscriminatorInstance<TEventTopic, ICmdLibControl>(cmdsService);
                eventObject.Subscribe(handler, true);
            }
        }
        /// <summary>
        /// Mirror of _Subscribe: the last subscription to the topic releases it. It must use the
        /// same path (master frame or broker) and the same handler that was used to subscribe, or
        /// the broker registration will not match.
        /// </summary>
        static void _Unsubscribe<TEventTopic, TPayload>(System.Action<TPayload> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame
            )where TEventTopic : CompositeEvent<TPayload>
        {
            if (0 < _CountTopicSubscriptions<TEventTopic>(cmdsService, -1))
                return;

            if(masterFrame != null)
                masterFrame.Unsubscribe<TEventTopic, TPayload, ICmdLibControl>(handler, cmdsService);
            else
            {
                var eventObject = cmdsService.ServiceBroker.GetService<IEventBroker>().GetEventByDiscriminatorInstance<TEventTopic, ICmdLibControl>(cmdsService);
                eventObject.Unsubscribe(handler);
            }
        }
        #endregion

        #region Public Event Registration

        #region Public RunControl events

        /// <summary>
        /// Hooks a client into run-control events in three steps: proxy to static forwarder, static
        /// event to client, then broker topic to proxy. A null masterFrame is allowed and falls
        /// back to the event broker. A null handler or cmdsService throws ArgumentNullException
        /// before any state changes.
        /// </summary>
        public static void RunControlEventsSubscribe(EventHandler<RunControlEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            e.SubscribeRunControlEvents(RunControlEventOccurred);
            _runControlEvents += handler;

            _Subscribe<RunControlEventTopic, RunControlEventArgs>(e.RunControlEventOccurred, cmdsService, masterFrame);
        }

        /// <summary>
        /// Reverses RunControlEventsSubscribe. Removing a handler that was never added is a no-op
        /// for the two local events.
        /// </summary>
        public static void RunControlEventsUnsubscribe(EventHandler<RunControlEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            _runControlEvents -= handler;
            // The proxy's one forwarder serves every handler, so it goes with the last of them.
            if (null == _runControlEvents)
                e.UnsubscribeRunControlEvents(RunControlEventOccurred);

            _Unsubscribe<RunControlEventTopic, RunControlEventArgs>(e.RunControlEventOccurred, cmdsService, masterFrame);
        }

        #endregion

        #region Public Hardware events

        /// <summary>
        /// Same three-step hookup as the run-control variant, but for hardware events.
        /// </summary>
        public static void HardwareEventsSubscribe(EventHandler<HardwareEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            // The pairing with UnsubscribeHardwareEvents must be kept.
            e.SubscribeHardwareEvents(HardwareEventOccurred);
            _hardwareEvents += handler;

            _Subscribe<HardwareEventTopic, HardwareEventArgs>(e.HardwareEventOccurred, cmdsService, masterFrame);
        }

        /// <summary>
        /// Reverses HardwareEventsSubscribe. It must receive the same masterFrame choice (null or
        /// not) that was used when subscribing.
        /// </summary>
        public static void HardwareEventsUnsubscribe(EventHandler<HardwareEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            _hardwareEvents -= handler;
            if (null == _hardwareEvents)
                e.UnsubscribeHardwareEvents(HardwareEventOccurred);

            _Unsubscribe<HardwareEventTopic, HardwareEventArgs>(e.HardwareEventOccurred, cmdsService, masterFrame);
        }

        #endregion

        #region Public Reconfig events

        /// <summary>
        /// Same three-step hookup as the others, but for reconfiguration events.
        /// </summary>
        public static void ReconfigEventsSubscribe(EventHandler<ReconfigEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            e.SubscribeReconfigEvents(ReconfigEventOccurred);
            _reconfigEvents += handler;

            _Subscribe<ReconfigEventTopic, ReconfigEventArgs>(e.ReconfigEventOccurred, cmdsService, masterFrame);
        }

        /// <summary>
        /// Reverses ReconfigEventsSubscribe.
        /// </summary>
        public static void ReconfigEventsUnsubscribe(EventHandler<ReconfigEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            _reconfigEvents -= handler;
            if (null == _reconfigEvents)
                e.UnsubscribeReconfigEvents(ReconfigEventOccurred);

            _Unsubscribe<ReconfigEventTopic, ReconfigEventArgs>(e.ReconfigEventOccurred, cmdsService, masterFrame);
        }

        #endregion

        #region Public Break events

        /// <summary>
        /// Same three-step hookup as the others, but for break events.
        /// </summary>
        public static void BreakEventsSubscribe(EventHandler<BreakEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            e.SubscribeBreakEvents(BreakEventOccurred);
            _breakEvents += handler;

            _Subscribe<BreakEventTopic, BreakEventArgs>(e.BreakEventOccurred, cmdsService, masterFrame);
        }

        /// <summary>
        /// Reverses BreakEventsSubscribe.
        /// </summary>
        public static void BreakEventsUnsubscribe(EventHandler<BreakEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            _breakEvents -= handler;
            if (null == _breakEvents)
                e.UnsubscribeBreakEvents(BreakEventOccurred);

            _Unsubscribe<BreakEventTopic, BreakEventArgs>(e.BreakEventOccurred, cmdsService, masterFrame);
        }

        #endregion

        #region Public Error events

        /// <summary>
        /// Same three-step hookup as the others, but for error events.
        /// </summary>
        public static void ErrorEventsSubscribe(EventHandler<ErrorEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            e.SubscribeErrorEvents(ErrorEventOccurred);
            _errorEvents += handler;

            _Subscribe<ErrorEventTopic, ErrorEventArgs>(e.ErrorEventOccurred, cmdsService, masterFrame);
        }

        /// <summary>
        /// Reverses ErrorEventsSubscribe.
        /// </summary>
        public static void ErrorEventsUnsubscribe(EventHandler<ErrorEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            _errorEvents -= handler;
            if (null == _errorEvents)
                e.UnsubscribeErrorEvents(ErrorEventOccurred);

            _Unsubscribe<ErrorEventTopic, ErrorEventArgs>(e.ErrorEventOccurred, cmdsService, masterFrame);
        }

        #endregion

        #region Public Message events

        /// <summary>
        /// Subscribe a handler to Messages publish by the Commands Library
        /// </summary>
        /// <param name="handler">Handler which will receive messages</param>
        /// <param name="cmdsService">Requesting instance of the Commands Library service</param>
        public static void MessageEventsSubscribe(EventHandler<MessageEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            // Argument checks come first, so a bad call leaves the proxy and the handler lists
            // untouched.
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            e.SubscribeMessageEvents(MessageEventOccurred);
            _messageEvents += handler;

            _Subscribe<MessageEventTopic, MessageEventArgs>(e.MessageEventOccurred, cmdsService, masterFrame);
        }

        /// <summary>
        /// Unsubscribe a handler for Messages
        /// </summary>
        /// <param name="handler">Handler to unsubscribe</param>
        /// <param name="cmdsService">Requesting instance of the Commands Library service</param>
        public static void MessageEventsUnsubscribe(EventHandler<MessageEventArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame)
        {
            // Argument checks come first, so a bad call leaves the proxy and the handler lists
            // untouched.
            if (handler == null) throw new ArgumentNullException("handler");
            if (cmdsService == null) throw new ArgumentNullException("cmdsService");

            EventsProxy e = _GetEventHandler();

            _messageEvents -= handler;
            if (null == _messageEvents)
                e.UnsubscribeMessageEvents(MessageEventOccurred);

            _Unsubscribe<MessageEventTopic, MessageEventArgs>(e.MessageEventOccurred, cmdsService, masterFrame);
        }
        #endregion
        #endregion

        #region Support methods
        /// <summary>
        /// Drops the shared proxy so the next subscription creates a fresh one. Handler lists and
        /// broker registrations made through the old proxy are not removed here.
        /// </summary>
        public static void Reinitialize()
        {
            _eventsHandler = null;
        }
        #endregion

        /* Obsolete/Compatibility methods follow here.
         * 
         * Public events do not require the target Commands Library instance to work like
         * they used to, but old callers assume this explicit dependency still holds.  Methods
         * with the old endpoints will throw exceptions to remind the clients to update to
         * the new behavior.
         */
        #region Obsolete/Compatibility methods

        public static void RunControlEventsSubscribe(EventHandler<RunControlEventArgs> handler, ICmdLibControl cmdsService)
        {
            // Every overload without IMasterFrame always throws, so old callers fail loudly
            // instead of silently not subscribing.
            throw new CommandsErrorException("RunControlEventsSubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void RunControlEventsUnsubscribe(EventHandler<RunControlEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("RunControlEventsUnsubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void HardwareEventsSubscribe(EventHandler<HardwareEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("HardwareEventsSubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void HardwareEventsUnsubscribe(EventHandler<HardwareEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("HardwareEventsUnsubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void ReconfigEventsSubscribe(EventHandler<ReconfigEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("ReconfigEventsSubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void ReconfigEventsUnsubscribe(EventHandler<ReconfigEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("ReconfigEventsUnsubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void BreakEventsSubscribe(EventHandler<BreakEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("BreakEventsSubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void BreakEventsUnsubscribe(EventHandler<BreakEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("BreakEventsUnsubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void ErrorEventsSubscribe(EventHandler<ErrorEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("ErrorEventsSubscribe() now requires an additional parameter, IMasterFrame.");
        }

        public static void ErrorEventsUnsubscribe(EventHandler<ErrorEventArgs> handler, ICmdLibControl cmdsService)
        {
            throw new CommandsErrorException("ErrorEventsUnsubscribe() now requires an additional parameter, IMasterFrame.");
        }
        #endregion
    }

}
