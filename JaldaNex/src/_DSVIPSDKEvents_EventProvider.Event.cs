namespace JaldaNex
{
	using System;

	internal sealed partial class _DSVIPSDKEvents_EventProvider
	{
		event _DSVIPSDKEvents_SMSSentEventHandler _DSVIPSDKEvents_Event.SMSSent
		{
			add { this.add_SMSSent(value); }
			remove { this.remove_SMSSent(value); }
		}

		event _DSVIPSDKEvents_IncomingSMSEventHandler _DSVIPSDKEvents_Event.IncomingSMS
		{
			add { this.add_IncomingSMS(value); }
			remove { this.remove_IncomingSMS(value); }
		}

		/// <summary>
		/// Unadvises every sink still held and releases the connection point. Called from Dispose,
		/// so it swallows what COM throws.
		/// </summary>
		public void Finalize()
		{
			lock(this)
			{
				if (null == this.m_ConnectionPoint)
					return;
				try
				{
					foreach (_DSVIPSDKEvents_SinkHelper sinkHelper in this.m_aEventSinkHelpers)
						this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
					this.m_aEventSinkHelpers = null;
					System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
				}
				catch (Exception)
				{
				}
				this.m_ConnectionPoint = null;
			}
		}
	} // class _DSVIPSDKEvents_EventProvider
} // namespace JaldaNex
