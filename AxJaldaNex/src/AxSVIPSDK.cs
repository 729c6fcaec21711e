/*
 * Hosts the SVIP unit's ActiveX control in Windows Forms and passes its COM events on as .NET
 * events. AttachInterfaces stores the control's interface in ocx, and CreateSink uses ocx to
 * advise an event multicaster on the _DSVIPSDKEvents connection point. CreateSink keeps the cookie
 * that DetachSink later disconnects. The multicaster calls RaiseOnSMSSent and RaiseOnIncomingSMS,
 * which call the subscribers with the sender they were given. Exceptions in these three steps are
 * swallowed, so ocx can remain null.
 */
using System;
using System.Windows.Forms;

namespace AxJaldaNex
{
	/// <summary>
	/// Windows Forms host of the SVIP unit's ActiveX control.
	/// </summary>
	[AxHost.Clsid("{2b7dfcea-fb74-42de-be7a-bdee7a294811}")]
	public class AxSVIPSDK : AxHost
	{
		private JaldaNex._DSVIPSDK ocx;
		private AxSVIPSDKEventMulticaster eventMulticaster;
		private AxHost.ConnectionPointCookie cookie;

		public AxSVIPSDK() : base("2b7dfcea-fb74-42de-be7a-bdee7a294811")
		{
		}

		public event _DSVIPSDKEvents_SMSSentEventHandler SMSSent;
		public event EventHandler IncomingSMS;

		public virtual string GetChassiId()
		{
			if (this.ocx == null)
			{
				// ocx is null until AttachInterfaces has succeeded, so the call fails with
				// InvalidActiveXStateException before then or after a failed attach.
				throw new AxHost.InvalidActiveXStateException("GetChassiId", AxHost.ActiveXInvokeKind.MethodInvoke);
			}
			return this.ocx.GetChassiId();
		}

		protected override void CreateSink()
		{
			try
			{
				this.eventMulticaster = new AxSVIPSDKEventMulticaster(this);
				this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(JaldaNex._DSVIPSDKEvents));
			}
			catch (Exception)
			{
			}
		}

		protected override void DetachSink()
		{
			try
			{
				this.cookie.Disconnect();
			}
			catch (Exception)
			{
			}
		}

		protected override void AttachInterfaces()
		{
			try
			{
				this.ocx = (JaldaNex._DSVIPSDK)this.GetOcx();
			}
			catch (Exception)
			{
			}
		}

		internal void RaiseOnSMSSent(object sender, _DSVIPSDKEvents_SMSSentEvent e)
		{
			// With no subscriber the raise does nothing, so events that arrive before any handler
			// is added are dropped.
			if (this.SMSSent != null)
			{
				this.SMSSent(sender, e);
			}
		}

		internal void RaiseOnIncomingSMS(object sender, EventArgs e)
		{
			if (this.IncomingSMS != null)
			{
				this.IncomingSMS(sender, e);
			}
		}
	}

	public delegate void _DSVIPSDKEvents_SMSSentEventHandler(object sender, _DSVIPSDKEvents_SMSSentEvent e);

	/// <summary>
	/// Event data of the control's SMSSent: the ID that SendSMS returned.
	/// </summary>
	public class _DSVIPSDKEvents_SMSSentEvent
	{
		public int iD;

		public _DSVIPSDKEvents_SMSSentEvent(int iD)
		{
			this.iD = iD;
		}
	}
}
