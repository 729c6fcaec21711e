/*
 * Declares the COM interop surface for a unit that reports vehicle speed, GPS position, fuel,
 * odometer and digital inputs, and that can send and read SMS messages and load a simulation file.
 * Calls go out through the dispatch interface _DSVIPSDK, either by casting to it or through
 * SVIPSDKClass, which the runtime routes to the COM object. Events come back on _DSVIPSDKEvents,
 * where a _DSVIPSDKEvents_SinkHelper receives each call by DispId and forwards it to a managed
 * delegate. Managed code subscribes through the events of _DSVIPSDKEvents_Event, so it never
 * touches the sink directly.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System;

namespace JaldaNex
{
    /// <summary>
    /// ComVisible(false) keeps this delegate type out of what is exported to COM, since only
    /// managed code handles it.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DSVIPSDKEvents_IncomingSMSEventHandler();

    /// <summary>
    /// Acts as the COM-facing receiver for _DSVIPSDKEvents. Because ClassInterfaceType.None is set,
    /// COM sees only the event interface it implements, with no generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DSVIPSDKEvents_SinkHelper : _DSVIPSDKEvents
    {
        /// <summary>
        /// The field is public so code in this assembly can assign the handler after building the
        /// sink. While it is null, incoming SMSSent calls are dropped.
        /// </summary>
        public _DSVIPSDKEvents_SMSSentEventHandler m_SMSSentDelegate;

        /// <summary>
        /// The handler for IncomingSMS follows the same rule: a null value makes the call a no-op.
        /// </summary>
        public _DSVIPSDKEvents_IncomingSMSEventHandler m_IncomingSMSDelegate;

        /// <summary>
        /// Starts at 0 in the constructor and is stored as a plain int alongside the two delegates.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// The COM source calls this with DispId 2. The argument is passed on unchanged, so if the
        /// source sends 7, the handler receives ID = 7.
        /// </summary>
        public void SMSSent(int a)
        {
            if (m_SMSSentDelegate != null)
            {
                m_SMSSentDelegate(a);
            }
        }

        /// <summary>
        /// The COM source calls this with DispId 1. It carries no data, so any handler has to query
        /// the object afterwards for the message.
        /// </summary>
        public void IncomingSMS()
        {
            if (m_IncomingSMSDelegate != null)
            {
                m_IncomingSMSDelegate();
            }
        }

        /// <summary>
        /// Because the constructor is internal, sinks can only be created inside this assembly.
        /// Every sink starts with no handlers and a zero cookie.
        /// </summary>
        internal _DSVIPSDKEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_SMSSentDelegate = null;
            m_IncomingSMSDelegate = null;
        }
    }

    /// <summary>
    /// Like the other delegate, this one is hidden from COM. Its int parameter is the ID that
    /// SMSSent delivers.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DSVIPSDKEvents_SMSSentEventHandler(int ID);

    /// <summary>
    /// Represents the COM class itself; its Guid is the CLSID used to create the object. The
    /// FCanCreate and FControl flags mark it as creatable and as a control. The ComSourceInterfaces
    /// string is a null-separated list of names, ended by a double null, and here it names one
    /// source interface.
    /// </summary>
    [ComImport]
    [Guid("2B7DFCEA-FB74-42DE-BE7A-BDEE7A294811")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces("JaldaNex._DSVIPSDKEvents\0\0")]
    public class SVIPSDKClass : _DSVIPSDK, SVIPSDK, _DSVIPSDKEvents_Event
    {
        /// <summary>
        /// Each extern member has no body, so the runtime dispatches it to the COM object. The
        /// DispId on each must equal the matching member of _DSVIPSDK.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern double GetVehicleSpeed();
        /// <summary>
        /// The string comes back as a BSTR and is converted to a managed string.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetChassiId();
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern double GetGPSLongitude();
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern double GetGPSLatitude();
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern double GetGPSHeading();
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern bool GetGPSValidity();
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern double GetFuelRate();
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern int ReadDigitalIn([In] int port);
        /// <summary>
        /// Only this setter starts with a lowercase letter. Callers must use the name exactly as
        /// declared.
        /// </summary>
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern int setDigitalOut([In] int newValue);
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern int SimulationUpdateData();
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern bool ReloadFile();
        [DispId(15)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern double GetTotalFuel();
        [DispId(16)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern double GetOdometer();
        /// <summary>
        /// Both the argument and the result cross the boundary as BSTRs.
        /// </summary>
        [DispId(17)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetSMS([MarshalAs(UnmanagedType.BStr)] [In] string ValidPhoneNumbers);
        /// <summary>
        /// Both strings are marshalled as BSTRs, and the int result is returned to the caller
        /// unchanged.
        /// </summary>
        [DispId(18)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern int SendSMS([MarshalAs(UnmanagedType.BStr)] [In] string PhoneNumber, [MarshalAs(UnmanagedType.BStr)] [In] string Body);
        [DispId(19)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        public virtual extern bool OpenSimulationFile();
        /// <summary>
        /// These extern events are backed by _DSVIPSDKEvents_Event, so adding or removing a handler
        /// goes through its event provider.
        /// </summary>
        public virtual extern event _DSVIPSDKEvents_SMSSentEventHandler SMSSent;
        public virtual extern event _DSVIPSDKEvents_IncomingSMSEventHandler IncomingSMS;
    }

    /// <summary>
    /// The unit's coclass interface: new SVIPSDK() creates an SVIPSDKClass.
    /// </summary>
    [ComImport]
    [Guid("017A8BB4-34D9-476C-BA52-EEB70B3626DB")]
    [CoClass(typeof(SVIPSDKClass))]
    public interface SVIPSDK : _DSVIPSDK, _DSVIPSDKEvents_Event
    {
    }

    /// <summary>
    /// The managed events of _DSVIPSDKEvents; the runtime hands += and -= to
    /// _DSVIPSDKEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_DSVIPSDKEvents), typeof(_DSVIPSDKEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _DSVIPSDKEvents_Event
    {
        /// <summary>
        /// A handler added here receives the ID carried by the COM SMSSent call with DispId 2.
        /// </summary>
        event _DSVIPSDKEvents_SMSSentEventHandler SMSSent;
        event _DSVIPSDKEvents_IncomingSMSEventHandler IncomingSMS;
    }

    /// <summary>
    /// This interface shares its Guid with SVIPSDK, so both names refer to the same interface
    /// identity. Since it is IDispatch-only, each call is made late-bound by its DispId (4 through
    /// 19), and those numbers must match the server. Bool results use the IDispatch boolean form.
    /// </summary>
    [ComImport]
    [Guid("017A8BB4-34D9-476C-BA52-EEB70B3626DB")]
    [TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DSVIPSDK
    {
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(4)]
        double GetVehicleSpeed();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetChassiId();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(6)]
        double GetGPSLongitude();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(7)]
        double GetGPSLatitude();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(8)]
        double GetGPSHeading();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(9)]
        bool GetGPSValidity();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(10)]
        double GetFuelRate();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(11)]
        int ReadDigitalIn([In] int port);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(12)]
        int setDigitalOut([In] int newValue);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(13)]
        int SimulationUpdateData();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(14)]
        bool ReloadFile();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(15)]
        double GetTotalFuel();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(16)]
        double GetOdometer();
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetSMS([MarshalAs(UnmanagedType.BStr)] [In] string ValidPhoneNumbers);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(18)]
        int SendSMS([MarshalAs(UnmanagedType.BStr)] [In] string PhoneNumber, [MarshalAs(UnmanagedType.BStr)] [In] string Body);
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        [DispId(19)]
        bool OpenSimulationFile();
    }

    /// <summary>
    /// Describes the outgoing interface that the COM object calls. The sink helper implements it,
    /// and its Guid identifies the connection point being used.
    /// </summary>
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("DE0218F6-4567-4F19-ADEE-214B92C9F91F")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DSVIPSDKEvents
    {
        /// <summary>
        /// These DispIds, 1 for IncomingSMS and 2 for SMSSent, are the numbers the server invokes.
        /// The sink's methods are bound to them, not to the names.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void IncomingSMS();
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
        void SMSSent([In] int ID);
    }
}
