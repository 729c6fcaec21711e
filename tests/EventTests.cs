/*
 * Tests both event paths. One is _DSVIPSDKEvents_EventProvider, which turns handler adds and
 * removes into Advise and Unadvise calls on the stub connection point. The other is
 * AxSVIPSDKEventMulticaster, which relays sink calls into the control's events. Each test builds
 * its own unit, so sink counts start at zero.
 */
using System;
using System.Collections.Generic;
using AxJaldaNex;
using JaldaNex;
using Xunit;

public class EventTests
{
	[Fact]
	public void HandlersGetTheUnitsCallbacks()
	{
		SVIPUnitConnectionPoint unit = new SVIPUnitConnectionPoint();
		_DSVIPSDKEvents_Event events = new _DSVIPSDKEvents_EventProvider(unit);
		List<int> ids = new List<int>();
		int incoming = 0;
		events.SMSSent += id => ids.Add(id);
		events.IncomingSMS += () => incoming++;

		unit.FireSMSSent(42);
		unit.FireIncomingSMS();

		Assert.Equal(new[] { 42 }, ids);
		Assert.Equal(1, incoming);
	}

	[Fact]
	public void RemovedHandlersAreUnadvisedOnePerAdd()
	{
		SVIPUnitConnectionPoint unit = new SVIPUnitConnectionPoint();
		_DSVIPSDKEvents_Event events = new _DSVIPSDKEvents_EventProvider(unit);
		int kept = 0, twice = 0, incoming = 0;
		JaldaNex._DSVIPSDKEvents_SMSSentEventHandler twiceHandler = id => twice++;
		_DSVIPSDKEvents_IncomingSMSEventHandler incomingHandler = () => incoming++;
		events.SMSSent += id => kept++;
		events.SMSSent += twiceHandler;
		events.SMSSent += twiceHandler;
		events.IncomingSMS += incomingHandler;

		// Trace: this fire gives twice 2 and kept 1. The first removal unadvises only one of the
		// two twiceHandler sinks, so firing 2 gives twice 3 and kept 2. The second removal drops
		// the other sink, so firing 3 leaves twice at 3 and raises kept to 3.
		unit.FireSMSSent(1);
		Assert.Equal(2, twice);
		events.SMSSent -= twiceHandler;
		events.IncomingSMS -= incomingHandler;
		unit.FireSMSSent(2);
		unit.FireIncomingSMS();
		Assert.Equal(3, twice);
		events.SMSSent -= twiceHandler;
		unit.FireSMSSent(3);

		Assert.Equal(3, twice);
		Assert.Equal(3, kept);
		Assert.Equal(0, incoming);
		// Four adds less three removes leaves only the sink of the kept handler.
		Assert.Equal(1, unit.SinkCount);
	}

	[Fact]
	public void DisposeUnadvisesEverySink()
	{
		SVIPUnitConnectionPoint unit = new SVIPUnitConnectionPoint();
		_DSVIPSDKEvents_Event events = new _DSVIPSDKEvents_EventProvider(unit);
		events.SMSSent += id => { };
		events.IncomingSMS += () => { };

		((IDisposable)events).Dispose();

		// Dispose has to unadvise the SMSSent sink and the IncomingSMS sink alike.
		Assert.Equal(0, unit.SinkCount);
	}

	[Fact]
	public void MulticasterRaisesTheControlsEventsWithTheControlAsSender()
	{
		// The control's ActiveX instance is never created; the multicaster is driven directly, so
		// no COM server is needed.
		AxSVIPSDK control = new AxSVIPSDK();
		List<object> senders = new List<object>();
		int sentId = 0;
		control.SMSSent += (sender, e) => { senders.Add(sender); sentId = e.iD; };
		control.IncomingSMS += (sender, e) => senders.Add(sender);

		AxSVIPSDKEventMulticaster multicaster = new AxSVIPSDKEventMulticaster(control);
		multicaster.SMSSent(7);
		multicaster.IncomingSMS();

		Assert.Equal(7, sentId);
		Assert.Equal(new object[] { control, control }, senders);
	}
}
