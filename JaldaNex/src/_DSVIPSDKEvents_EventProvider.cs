/*
 * Connects a COM connection point to .NET handlers for SMS-sent and incoming-SMS events. The
 * constructor stores the connection point container. The first add call looks up the connection
 * point and creates the helper list. Each add advises a new sink helper that holds one delegate
 * and its cookie, and each remove unadvises the first helper whose matching delegate equals the
 * given one. Removing the last helper releases the connection point and clears both fields, so the
 * next add runs Init again. All add and remove calls lock on the instance.
 */
namespace JaldaNex
{
	using System;
	using System.Collections;

	internal sealed partial class _DSVIPSDKEvents_EventProvider :
		 _DSVIPSDKEvents_Event,
		 IDisposable
	{
		private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
		private ArrayList m_aEventSinkHelpers = null;
		private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;

		private void Init()
		{ 
			System.Runtime.InteropServices.UCOMIConnectionPoint pCP = null;
			Guid tmpGuid = typeof(_DSVIPSDKEvents).GUID;
			// The connection point is found by the GUID of the event interface, and every later
			// Advise and Unadvise call goes through it.
			m_ConnectionPointContainer.FindConnectionPoint(ref tmpGuid, out pCP);
			this.m_ConnectionPoint = pCP;
			this.m_aEventSinkHelpers = new ArrayList();
		}

		public void add_SMSSent(_DSVIPSDKEvents_SMSSentEventHandler eventDelegate)
		{ 
			lock(this)
			{ 
				if (null == this.m_ConnectionPoint) 
					this.Init();
				// Each subscription gets its own helper and cookie, so one delegate can be
				// unadvised without touching the others.
				_DSVIPSDKEvents_SinkHelper sinkHelper = new _DSVIPSDKEvents_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
				sinkHelper.m_dwCookie = pdwCookie;
				sinkHelper.m_SMSSentDelegate = eventDelegate;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_SMSSent(_DSVIPSDKEvents_SMSSentEventHandler eventDelegate)
		{ 
			lock(this)
			{ 
				int len = this.m_aEventSinkHelpers.Count;
				int i = 0;
				while (i < len)
				{ 
					_DSVIPSDKEvents_SinkHelper sinkHelper = (_DSVIPSDKEvents_SinkHelper) this.m_aEventSinkHelpers[i];
					// Helpers created by add_IncomingSMS leave this delegate null and are skipped
					// here.
					if ((null != sinkHelper.m_SMSSentDelegate) && (sinkHelper.m_SMSSentDelegate.Equals(eventDelegate) == true))
					{ 
						this.m_aEventSinkHelpers.RemoveAt(i);
						this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// len was read before RemoveAt, so 1 means the list is now empty; with two
						// helpers len is 2 and the connection point is kept.
						if (1 == len) 
						{ 
							System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
							this.m_ConnectionPoint = null;
							this.m_aEventSinkHelpers = null;
						}
						break;
					}
					i++;
				} // end of while
			}
		}

		public void add_IncomingSMS(_DSVIPSDKEvents_IncomingSMSEventHandler eventDelegate)
		{ 
			lock(this)
			{ 
				if (null == this.m_ConnectionPoint) 
					this.Init();
				_DSVIPSDKEvents_SinkHelper sinkHelper = new _DSVIPSDKEvents_SinkHelper();
				int pdwCookie = 0;
				this.m_ConnectionPoint.Advise(sinkHelper, out pdwCookie);
				sinkHelper.m_dwCookie = pdwCookie;
				sinkHelper.m_IncomingSMSDelegate = eventDelegate;
				this.m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_IncomingSMS(_DSVIPSDKEvents_IncomingSMSEventHandler eventDelegate)
		{ 
			lock(this)
			{ 
				int len = this.m_aEventSinkHelpers.Count;
				int i = 0;
				while (i < len)
				{ 
					_DSVIPSDKEvents_SinkHelper sinkHelper = (_DSVIPSDKEvents_SinkHelper) this.m_aEventSinkHelpers[i];
					if ((null != sinkHelper.m_IncomingSMSDelegate) && (sinkHelper.m_IncomingSMSDelegate.Equals(eventDelegate) == true))
					{ 
						this.m_aEventSinkHelpers.RemoveAt(i);
						this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
						// Same release-on-last rule as in remove_SMSSent, and helpers of either
						// event count toward len.
						if (1 == len) 
						{ 
							System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
							this.m_ConnectionPoint = null;
							this.m_aEventSinkHelpers = null;
						}
						break;
					}
					i++;
				} // end of while
			}
		}

		public _DSVIPSDKEvents_EventProvider(Object pConnectionPointContainerObj)
		{ 
			this.m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer) pConnectionPointContainerObj;
		}

		public void Dispose()
		{
			// SuppressFinalize keeps the finalizer from running this cleanup a second time.
			Finalize();
			System.GC.SuppressFinalize(this);
		}
	} // class _DSVIPSDKEvents_EventProvider
} // namespace JaldaNex
