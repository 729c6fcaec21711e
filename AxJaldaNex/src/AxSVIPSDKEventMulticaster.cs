/*
 * Forwards each event received through the _DSVIPSDKEvents interface to the owning AxSVIPSDK by
 * calling its matching Raise method, with that control as sender.
 */
using System;
using JaldaNex;

namespace AxJaldaNex
{
	public class AxSVIPSDKEventMulticaster : _DSVIPSDKEvents
	{
		public virtual void SMSSent(int iD)
		{
			_DSVIPSDKEvents_SMSSentEvent e = new _DSVIPSDKEvents_SMSSentEvent(iD);
			this.parent.RaiseOnSMSSent(this.parent, e);
		}
		public virtual void IncomingSMS()
		{
			EventArgs e = new EventArgs();
			this.parent.RaiseOnIncomingSMS(this.parent, e);
		}

		/// <summary>
		/// Set once by the constructor; both handlers forward through it.
		/// </summary>
		private AxSVIPSDK parent;
		public AxSVIPSDKEventMulticaster(AxSVIPSDK parent)
		{
			this.parent = parent;
		}
	}
}
