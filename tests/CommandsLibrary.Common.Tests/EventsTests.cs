/*
 * Tests the static Events subscribe and unsubscribe pairs for six event kinds: run control,
 * hardware, reconfig, break, error and message. Each test builds a new commands library object,
 * may wrap its event broker in a MasterFrame, subscribes through Events, makes the library raise
 * an event and inspects what reached the handler. The two helpers share that sequence, one
 * tracking a single handler and the other two handlers. Other tests cover unsubscription,
 * isolation between library instances, null arguments and the overload that takes no master frame.
 */
using System;
using System.Collections.Generic;
using CommandsLibraryStandIn;
using Intel.Composite.Interface;
using Intel.DAL.Common.BinaryUtilities;
using Intel.DAL.MasterFrame;
using Intel.DAL.Services.CommandsLibrary.Common;
using Xunit;

namespace CommandsLibrary.Common.Tests
{
    /// <summary>
    /// Events keeps static state, so every events test lives in this one class and none runs in
    /// parallel with another.
    /// </summary>
    public class EventsTests
    {
        /// <summary>
        /// Matches the shape of each Events subscribe and unsubscribe method passed to the helpers,
        /// so a test can hand a method pair to one generic helper; the master frame argument may be
        /// null.
        /// </summary>
        delegate void Subscription<TArgs>(EventHandler<TArgs> handler, ICmdLibControl cmdsService, IMasterFrame masterFrame) where TArgs : EventArgs;

        static IMasterFrame _MasterFrameOn(CmdLibControlStandIn cmdLib)
        {
            // The master frame is built on the IEventBroker service that this commands library
            // exposes through its ServiceBroker.
            return new MasterFrame(cmdLib.ServiceBroker.GetService<IEventBroker>());
        }

        /// <summary>
        /// Subscribes a handler to a new commands library, raises on it and unsubscribes; returns
        /// what reached the handler.
        /// </summary>
        static List<TArgs> _Deliver<TArgs>(Subscription<TArgs> subscribe, Subscription<TArgs> unsubscribe,
                                           Action<CmdLibControlStandIn> raise, bool throughMasterFrame) where TArgs : EventArgs
        {
            var cmdLib = new CmdLibControlStandIn();
            // When throughMasterFrame is false, null is passed for the master frame, a form the
            // Events methods accept alongside a commands library.
            IMasterFrame masterFrame = throughMasterFrame ? _MasterFrameOn(cmdLib) : null;
            var received = new List<TArgs>();
            // The handler records every delivered argument, so a duplicate delivery would leave a
            // second entry that Assert.Single rejects.
            EventHandler<TArgs> handler = (sender, e) => received.Add(e);

            subscribe(handler, cmdLib, masterFrame);
            // Unsubscribing in finally means a throwing raise cannot leave the handler registered
            // in the static Events state, where it would leak into later tests.
            try
            {
                raise(cmdLib);
            }
            finally
            {
                unsubscribe(handler, cmdLib, masterFrame);
            }
            return received;
        }

        [Fact]
        public void RunControlEventReachesHandlerThroughMasterFrame()
        {
            // Halt with debug port 1, scan chain 2 and device ID 3 must arrive with those values
            // unchanged in the matching fields.
            var received = _Deliver<RunControlEventArgs>(Events.RunControlEventsSubscribe, Events.RunControlEventsUnsubscribe,
                cmdLib => cmdLib.RunControlEventOccurred(RunControlEvents.Halt, 1, 2, 3), true);

            var e = Assert.Single(received);
            Assert.Equal((RunControlEvents.Halt, 1, 2, 3), (e.iEvent, e.iDebugPort, e.iScanChain, e.iDeviceID));
        }

        [Fact]
        public void HardwareEventReachesHandlerThroughBroker()
        {
            // The PMode value 0x5a, passed as BitData, must come back as 0x5a through ToUInt64 on
            // the received arguments.
            var received = _Deliver<HardwareEventArgs>(Events.HardwareEventsSubscribe, Events.HardwareEventsUnsubscribe,
                cmdLib => cmdLib.HardwareEventOccurred(HardwareEvents.PModeEventOccurred, 4, new BitData(0x5a)), false);

            var e = Assert.Single(received);
            Assert.Equal((HardwareEvents.PModeEventOccurred, 4, 0x5aUL), (e.iEvent, e.iDebugPort, e.PModeValue.ToUInt64()));
        }

        [Fact]
        public void ReconfigEventReachesHandlerThroughMasterFrame()
        {
            // ReconfigEventOccurred accepts null as its second argument; only the event kind and
            // the device-trees-changed flag are checked.
            var received = _Deliver<ReconfigEventArgs>(Events.ReconfigEventsSubscribe, Events.ReconfigEventsUnsubscribe,
                cmdLib => cmdLib.ReconfigEventOccurred(ReconfigEvents.Finished, null, true), true);

            var e = Assert.Single(received);
            Assert.Equal((ReconfigEvents.Finished, true), (e.iEvent, e.deviceTreesChanged));
        }

        [Fact]
        public void BreakEventReachesHandlerThroughBroker()
        {
            var received = _Deliver<BreakEventArgs>(Events.BreakEventsSubscribe, Events.BreakEventsUnsubscribe,
                cmdLib => cmdLib.BreakEventOccurred("break at 0x1000"), false);

            Assert.Equal("break at 0x1000", Assert.Single(received).message);
        }

        [Fact]
        public void ErrorEventReachesHandlerThroughMasterFrame()
        {
            var received = _Deliver<ErrorEventArgs>(Events.ErrorEventsSubscribe, Events.ErrorEventsUnsubscribe,
                cmdLib => cmdLib.ErrorEventOccurred("scan failed"), true);

            Assert.Equal("scan failed", Assert.Single(received).message);
        }

        [Fact]
        public void MessageEventReachesHandlerThroughBroker()
        {
            var received = _Deliver<MessageEventArgs>(Events.MessageEventsSubscribe, Events.MessageEventsUnsubscribe,
                cmdLib => cmdLib.MessageEventOccurred("hello"), false);

            Assert.Equal("hello", Assert.Single(received).message);
        }

        [Fact]
        public void SubscriptionAfterReinitializeGetsEvents()
        {
            // After Events.Reinitialize, a new subscription made through a master frame must still
            // receive a message.
            Events.Reinitialize();
            var received = _Deliver<MessageEventArgs>(Events.MessageEventsSubscribe, Events.MessageEventsUnsubscribe,
                cmdLib => cmdLib.MessageEventOccurred("again"), true);

            Assert.Equal("again", Assert.Single(received).message);
        }

        [Fact]
        public void UnsubscribedHandlerIsNoLongerCalled()
        {
            var cmdLib = new CmdLibControlStandIn();
            IMasterFrame masterFrame = _MasterFrameOn(cmdLib);
            int runControlCalls = 0, messageCalls = 0;
            EventHandler<RunControlEventArgs> onRunControl = (sender, e) => runControlCalls++;
            EventHandler<MessageEventArgs> onMessage = (sender, e) => messageCalls++;

            // Run control subscribes with a null master frame and messages with one, so
            // unsubscription is checked on both routes before anything is raised.
            Events.RunControlEventsSubscribe(onRunControl, cmdLib, null);
            Events.MessageEventsSubscribe(onMessage, cmdLib, masterFrame);
            Events.RunControlEventsUnsubscribe(onRunControl, cmdLib, null);
            Events.MessageEventsUnsubscribe(onMessage, cmdLib, masterFrame);
            cmdLib.RunControlEventOccurred(RunControlEvents.Go, 0, 0, 0);
            cmdLib.MessageEventOccurred("nobody listens");

            // Neither counter moves because both handlers were removed before either event was
            // raised.
            Assert.Equal((0, 0), (runControlCalls, messageCalls));
        }

        /// <summary>
        /// Two clients subscribe to one commands library; it raises once, the first client
        /// unsubscribes, it raises again, the second unsubscribes, and it raises a third time.
        /// Returns how many events reached each client.
        /// </summary>
        static (int, int) _DeliverToTwoClients<TArgs>(Subscription<TArgs> subscribe, Subscription<TArgs> unsubscribe,
                                                      Action<CmdLibControlStandIn> raise, bool throughMasterFrame) where TArgs : EventArgs
        {
            var cmdLib = new CmdLibControlStandIn();
            IMasterFrame masterFrame = throughMasterFrame ? _MasterFrameOn(cmdLib) : null;
            int first = 0, second = 0;
            EventHandler<TArgs> onFirst = (sender, e) => first++;
            EventHandler<TArgs> onSecond = (sender, e) => second++;

            subscribe(onFirst, cmdLib, masterFrame);
            subscribe(onSecond, cmdLib, masterFrame);
            raise(cmdLib);
            unsubscribe(onFirst, cmdLib, masterFrame);
            raise(cmdLib);
            unsubscribe(onSecond, cmdLib, masterFrame);
            raise(cmdLib);
            return (first, second);
        }

        [Fact]
        public void EachOfTwoClientsGetsEachEventOnceUntilItUnsubscribes()
        {
            // Expected (1, 2): the first client is removed after one raise and the second after
            // two, and the third raise reaches neither; run control is checked without a master
            // frame and messages with one.
            Assert.Equal((1, 2), _DeliverToTwoClients<RunControlEventArgs>(Events.RunControlEventsSubscribe, Events.RunControlEventsUnsubscribe,
                cmdLib => cmdLib.RunControlEventOccurred(RunControlEvents.Halt, 0, 0, 0), false));
            Assert.Equal((1, 2), _DeliverToTwoClients<MessageEventArgs>(Events.MessageEventsSubscribe, Events.MessageEventsUnsubscribe,
                cmdLib => cmdLib.MessageEventOccurred("halted"), true));
        }

        [Fact]
        public void EventOfAnotherInstanceDoesNotReachHandler()
        {
            // The raise builds a second commands library, so the handler registered on the first
            // must receive nothing; a subscription is bound to the instance it was given.
            var received = _Deliver<ErrorEventArgs>(Events.ErrorEventsSubscribe, Events.ErrorEventsUnsubscribe,
                cmdLib => new CmdLibControlStandIn().ErrorEventOccurred("elsewhere"), false);

            Assert.Empty(received);
        }

        [Fact]
        public void NullHandlerOrCommandsLibraryThrowsArgumentNullException()
        {
            var cmdLib = new CmdLibControlStandIn();
            EventHandler<BreakEventArgs> handler = (sender, e) => { };

            // ParamName names the argument that was null, handler or cmdsService, for both a
            // subscribe and an unsubscribe method.
            Assert.Equal("handler", Assert.Throws<ArgumentNullException>(() => Events.BreakEventsSubscribe(null, cmdLib, null)).ParamName);
            Assert.Equal("cmdsService", Assert.Throws<ArgumentNullException>(() => Events.BreakEventsSubscribe(handler, null, null)).ParamName);
            Assert.Equal("handler", Assert.Throws<ArgumentNullException>(() => Events.HardwareEventsUnsubscribe(null, cmdLib, null)).ParamName);
            Assert.Equal("cmdsService", Assert.Throws<ArgumentNullException>(() => Events.HardwareEventsUnsubscribe((s, e) => { }, null, null)).ParamName);
        }

        [Fact]
        public void TwoArgumentOverloadThrowsCommandsErrorException()
        {
            // The overload without a master frame throws CommandsErrorException, and its message
            // must mention IMasterFrame.
            var ex = Assert.Throws<CommandsErrorException>(() => Events.RunControlEventsSubscribe((sender, e) => { }, new CmdLibControlStandIn()));

            Assert.Contains("IMasterFrame", ex.Message);
        }
    }
}
