// A client of the Commands Library: it subscribes to a commands-library instance's events, then
// builds addresses and a breakpoint.
using System;
using CommandsLibraryStandIn;
using Intel.DAL.Services.CommandsLibrary.Common;

var cmdLib = new CmdLibControlStandIn();

EventHandler<RunControlEventArgs> onRunControl = (sender, e) =>
    Console.WriteLine("run-control event {0} on debug port {1}, scan chain {2}, device {3}", e.iEvent, e.iDebugPort, e.iScanChain, e.iDeviceID);
EventHandler<MessageEventArgs> onMessage = (sender, e) => Console.WriteLine("message: {0}", e.message);

// With no master frame the library subscribes through the instance's own event broker.
Events.RunControlEventsSubscribe(onRunControl, cmdLib, null);
Events.MessageEventsSubscribe(onMessage, cmdLib, null);

cmdLib.RunControlEventOccurred(RunControlEvents.Halt, 0, 1, 2);
cmdLib.MessageEventOccurred("target halted");
cmdLib.RunControlEventOccurred(RunControlEvents.Go, 0, 1, 2);
cmdLib.MessageEventOccurred("target running");

Events.RunControlEventsUnsubscribe(onRunControl, cmdLib, null);
Events.MessageEventsUnsubscribe(onMessage, cmdLib, null);

var fromText = new Address("0x10:2000");
var fromOffset = new Address(0x1000, Address.AddressType.physical);
Console.WriteLine("address {0} is {1}, offset 0x{2:x}", fromText, fromText.TypeAsString(), fromText.Offset);
Console.WriteLine("address {0} is {1}, offset 0x{2:x}", fromOffset, fromOffset.TypeAsString(), fromOffset.Offset);

var breakpoint = new Breakpoint(fromOffset, 1, "bp1", EBreakpointType.Exec_Global, null, true);
Console.Write(breakpoint);
