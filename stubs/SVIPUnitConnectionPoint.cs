// Stand-in for the SVIP unit's event connection point, which needs COM: keeps the sinks
// advised for _DSVIPSDKEvents and fires SMSSent and IncomingSMS to each of them.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JaldaNex;

#pragma warning disable 618
public class SVIPUnitConnectionPoint : UCOMIConnectionPointContainer, UCOMIConnectionPoint
{
	private readonly Dictionary<int, _DSVIPSDKEvents> sinks = new Dictionary<int, _DSVIPSDKEvents>();
	private int lastCookie;

	public int SinkCount { get { return sinks.Count; } }

	public void FireSMSSent(int id)
	{
		foreach (_DSVIPSDKEvents sink in new List<_DSVIPSDKEvents>(sinks.Values))
			sink.SMSSent(id);
	}

	public void FireIncomingSMS()
	{
		foreach (_DSVIPSDKEvents sink in new List<_DSVIPSDKEvents>(sinks.Values))
			sink.IncomingSMS();
	}

	public void FindConnectionPoint(ref Guid riid, out UCOMIConnectionPoint ppCP)
	{
		if (riid != typeof(_DSVIPSDKEvents).GUID)
			throw new COMException("No connection point", unchecked((int)0x80040200));
		ppCP = this;
	}

	public void Advise(object pUnkSink, out int pdwCookie)
	{
		pdwCookie = ++lastCookie;
		sinks.Add(pdwCookie, (_DSVIPSDKEvents)pUnkSink);
	}

	public void Unadvise(int dwCookie)
	{
		if (!sinks.Remove(dwCookie))
			throw new COMException("Not advised", unchecked((int)0x80040200));
	}

	/// <summary>
	/// In this stub this member and the three after it throw NotImplementedException, whereas a
	/// real COM connection point returns its enumerators, its interface ID and its container.
	/// </summary>
	public void EnumConnectionPoints(out UCOMIEnumConnectionPoints ppEnum) { throw new NotImplementedException(); }
	public void GetConnectionInterface(out Guid pIID) { throw new NotImplementedException(); }
	public void GetConnectionPointContainer(out UCOMIConnectionPointContainer ppCPC) { throw new NotImplementedException(); }
	public void EnumConnections(out UCOMIEnumConnections ppEnum) { throw new NotImplementedException(); }
}
