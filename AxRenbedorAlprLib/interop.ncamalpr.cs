/*
 * Declares the managed binding for a COM control class and the plumbing that turns that control's
 * outgoing COM events into .NET delegate calls. The event provider wraps the control object, which
 * it casts to IConnectionPointContainer. On the first handler added, it looks up the event
 * connection point. From then on it creates one sink helper per added delegate, advises it and
 * keeps the returned cookie. When the control raises an event, COM calls the matching method on
 * the advised sinks, and each sink invokes the one delegate it holds. Removing the last handler
 * releases the connection point, so the next add starts again from the lookup.
 */
namespace AxRenbedorAlprLib
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security.Permissions;
    using System.Collections;
    using Microsoft.Win32;

    /// <summary>
    /// COM-callable sink handed to IConnectionPoint.Advise. It is hidden from type-library browsers
    /// and exposes no class interface, so COM reaches it only through the event interface it
    /// implements.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DAxRenbedorAlprEvents_SinkHelper : _DAxRenbedorAlprEvents
    {
        /// <summary>
        /// Handler for the Error event. The provider sets only one of these six delegate fields on
        /// each sink it creates, so a sink forwards one kind of event and ignores the others.
        /// </summary>
        public _DAxRenbedorAlprEvents_ErrorEventHandler m_ErrorDelegate = null;
        
        public _DAxRenbedorAlprEvents_ClickEventHandler m_ClickDelegate = null;
        
        public _DAxRenbedorAlprEvents_DblClickEventHandler m_DblClickDelegate = null;
        
        public _DAxRenbedorAlprEvents_MouseDownEventHandler m_MouseDownDelegate = null;
        
        public _DAxRenbedorAlprEvents_MouseUpEventHandler m_MouseUpDelegate = null;
        
        public _DAxRenbedorAlprEvents_MouseMoveEventHandler m_MouseMoveDelegate = null;
        
        /// <summary>
        /// Cookie returned by Advise for this sink. The provider passes it back to Unadvise to
        /// disconnect exactly this sink, so it must stay unchanged after advising.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Called by COM when the control raises Error. b and g are forwarded by reference, so
        /// values the handler writes into them flow back to the COM caller.
        /// </summary>
        public void Error(System.Int16 a, ref string b, int c, string d, string e, 
                int f, ref bool g)
        {
            // COM raises each event on every sink advised on the connection point, including sinks
            // created for other events. This null check turns those calls into no-ops.
            if ((m_ErrorDelegate != null))
            {
                m_ErrorDelegate(a, ref b, c, d, e, f, ref g);
            }
        }
        
        /// <summary>
        /// Same forward-if-set pattern as Error, with no arguments.
        /// </summary>
        public void Click()
        {
            if ((m_ClickDelegate != null))
            {
                m_ClickDelegate();
            }
        }
        
        public void DblClick()
        {
            if ((m_DblClickDelegate != null))
            {
                m_DblClickDelegate();
            }
        }
        
        /// <summary>
        /// The four arguments are forwarded unchanged and in the same order. The same holds for
        /// MouseUp and MouseMove below.
        /// </summary>
        public void MouseDown(System.Int16 a, System.Int16 b, int c, int d)
        {
            if ((m_MouseDownDelegate != null))
            {
                m_MouseDownDelegate(a, b, c, d);
            }
        }
        
        public void MouseUp(System.Int16 a, System.Int16 b, int c, int d)
        {
            if ((m_MouseUpDelegate != null))
            {
                m_MouseUpDelegate(a, b, c, d);
            }
        }
        
        public void MouseMove(System.Int16 a, System.Int16 b, int c, int d)
        {
            if ((m_MouseMoveDelegate != null))
            {
                m_MouseMoveDelegate(a, b, c, d);
            }
        }
        
        /// <summary>
        /// Internal, so only this assembly builds sinks; the provider creates a fresh one for every
        /// handler added.
        /// </summary>
        internal _DAxRenbedorAlprEvents_SinkHelper()
        {
            // Starts with a zero cookie and no delegates. The provider fills in the cookie after
            // Advise and then sets a single delegate.
            m_dwCookie = 0;
            m_ErrorDelegate = null;
            m_ClickDelegate = null;
            m_DblClickDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseUpDelegate = null;
            m_MouseMoveDelegate = null;
        }
    }

    internal sealed partial class _DAxRenbedorAlprEvents_EventProvider : _DAxRenbedorAlprEvents_Event, IDisposable
    {
        /// <summary>
        /// The control object viewed as a connection point container. It is set once by the
        /// constructor and used only by Init to find the event connection point.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        
        /// <summary>
        /// Every sink currently advised, in the order added. It is null before the first add and
        /// again after the last handler is removed; the remove methods check this to return early.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        
        /// <summary>
        /// Connection point for the control's event interface. Null means not connected, and each
        /// add method checks it to decide whether Init must run first.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
        
        /// <summary>
        /// Looks up the connection point for the event interface whose ID is built below, then
        /// starts an empty sink list. Each add method calls it under the lock whenever no
        /// connection point is held.
        /// </summary>
        private void Init()
        {
	        IConnectionPoint tempConnectionPoint = null;
	        // The event interface ID, given as its 16 raw bytes.
	        Guid tempGuid = new Guid(new byte[] 
                {
                    80, 
                    47, 
                    224, 
                    252, 
                    48, 
                    151, 
                    146, 
                    68, 
                    148, 
                    10, 
                    4, 
                    217, 
                    36, 
                    198, 
                    137, 
                    18});
	        // Asks the control for the connection point matching that ID. The result goes to a
	        // local first and is then stored in the field.
	        m_ConnectionPointContainer.FindConnectionPoint(ref(tempGuid), out(tempConnectionPoint));
	        m_ConnectionPoint = tempConnectionPoint;
	        // Created here rather than in the constructor, so the list exists exactly while a
	        // connection point is held.
	        m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        
        /// <summary>
        /// Subscribes a handler to Error. Each call advises a new sink, so adding the same delegate
        /// twice creates two sinks and the handler runs twice per event.
        /// </summary>
        public void add_Error(_DAxRenbedorAlprEvents_ErrorEventHandler a)
        {
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            // Locking the provider serializes every add and remove call. This keeps the connection
            // point, the sink list and the cookies consistent across threads.
            lock(this)
            {
                // Lazy connect: the first add, or the first add after the last remove, runs Init.
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                tempSinkHelper = new _DAxRenbedorAlprEvents_SinkHelper();
                tempCookie = 0;
                // Advise runs before the sink is stored, because the cookie it returns is the only
                // handle for a later Unadvise. If Advise throws, nothing is added to the list.
                m_ConnectionPoint.Advise(tempSinkHelper, out(tempCookie));
                tempSinkHelper.m_dwCookie = tempCookie;
                // The delegate is set only after Advise. An event arriving in between would find
                // this field null and be skipped by the sink's check.
                tempSinkHelper.m_ErrorDelegate = a;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }
        
        /// <summary>
        /// Unsubscribes a handler from Error by finding the first sink whose Error delegate equals
        /// it. A delegate with no match is ignored, and nothing happens while no sink list exists.
        /// </summary>
        public void remove_Error(_DAxRenbedorAlprEvents_ErrorEventHandler a)
        {
            int tempEventSinkCounts;
            int tempEventSinkCounter;
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            lock(this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    // The count is read once before the loop. This is consistent with the RemoveAt
                    // below only because every matching path ends in break.
                    tempEventSinkCounts = m_aEventSinkHelpers.Count;
                    for (tempEventSinkCounter = 0; (tempEventSinkCounter < tempEventSinkCounts); tempEventSinkCounter = (tempEventSinkCounter + 1))
                    {
                        tempSinkHelper = ((_DAxRenbedorAlprEvents_SinkHelper)(m_aEventSinkHelpers[tempEventSinkCounter]));
                        // Delegate equality compares targets and methods, so a separately created
                        // delegate for the same method and target still matches.
                        if (((tempSinkHelper.m_ErrorDelegate != null) 
                                    && tempSinkHelper.m_ErrorDelegate.Equals(a)))
                        {
                            // The sink leaves the list before Unadvise runs. If Unadvise throws,
                            // the sink is already gone from the list.
                            m_aEventSinkHelpers.RemoveAt(tempEventSinkCounter);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            // Uses the count taken before removal. With 3 sinks, removing one
                            // leaves 2 and the connection stays open. With 1 sink the list is now
                            // empty, so execution falls through to disconnect.
                            if ((tempEventSinkCounts > 1))
                            {
                                break;
                            }
                            // Releases the runtime callable wrapper's reference to the connection
                            // point before the field is cleared.
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            // Nulling the list too makes later removes return at once until the
                            // next add rebuilds both through Init.
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same connect-advise-store sequence as add_Error; the sink made here forwards only Click.
        /// </summary>
        public void add_Click(_DAxRenbedorAlprEvents_ClickEventHandler a)
        {
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            lock(this)
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                tempSinkHelper = new _DAxRenbedorAlprEvents_SinkHelper();
                tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out(tempCookie));
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_ClickDelegate = a;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }
        
        /// <summary>
        /// Same search-and-unadvise logic as remove_Error, matching on the Click delegate. The
        /// count covers sinks of every event kind, so the connection closes only when this was the
        /// very last sink.
        /// </summary>
        public void remove_Click(_DAxRenbedorAlprEvents_ClickEventHandler a)
        {
            int tempEventSinkCounts;
            int tempEventSinkCounter;
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            lock(this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    tempEventSinkCounts = m_aEventSinkHelpers.Count;
                    for (tempEventSinkCounter = 0; (tempEventSinkCounter < tempEventSinkCounts); tempEventSinkCounter = (tempEventSinkCounter + 1))
                    {
                        tempSinkHelper = ((_DAxRenbedorAlprEvents_SinkHelper)(m_aEventSinkHelpers[tempEventSinkCounter]));
                        if (((tempSinkHelper.m_ClickDelegate != null) 
                                    && tempSinkHelper.m_ClickDelegate.Equals(a)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tempEventSinkCounter);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempEventSinkCounts > 1))
                            {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern for DblClick; each added handler gets its own sink and cookie.
        /// </summary>
        public void add_DblClick(_DAxRenbedorAlprEvents_DblClickEventHandler a)
        {
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            lock(this)
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                tempSinkHelper = new _DAxRenbedorAlprEvents_SinkHelper();
                tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out(tempCookie));
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_DblClickDelegate = a;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on the DblClick delegate; otherwise identical to remove_Error, including the
        /// shared last-sink disconnect.
        /// </summary>
        public void remove_DblClick(_DAxRenbedorAlprEvents_DblClickEventHandler a)
        {
            int tempEventSinkCounts;
            int tempEventSinkCounter;
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            lock(this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    tempEventSinkCounts = m_aEventSinkHelpers.Count;
                    for (tempEventSinkCounter = 0; (tempEventSinkCounter < tempEventSinkCounts); tempEventSinkCounter = (tempEventSinkCounter + 1))
                    {
                        tempSinkHelper = ((_DAxRenbedorAlprEvents_SinkHelper)(m_aEventSinkHelpers[tempEventSinkCounter]));
                        if (((tempSinkHelper.m_DblClickDelegate != null) 
                                    && tempSinkHelper.m_DblClickDelegate.Equals(a)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tempEventSinkCounter);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempEventSinkCounts > 1))
                            {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern for MouseDown.
        /// </summary>
        public void add_MouseDown(_DAxRenbedorAlprEvents_MouseDownEventHandler a)
        {
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            lock(this)
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                tempSinkHelper = new _DAxRenbedorAlprEvents_SinkHelper();
                tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out(tempCookie));
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_MouseDownDelegate = a;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on the MouseDown delegate; the first equal one found is the only one removed.
        /// </summary>
        public void remove_MouseDown(_DAxRenbedorAlprEvents_MouseDownEventHandler a)
        {
            int tempEventSinkCounts;
            int tempEventSinkCounter;
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            lock(this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    tempEventSinkCounts = m_aEventSinkHelpers.Count;
                    for (tempEventSinkCounter = 0; (tempEventSinkCounter < tempEventSinkCounts); tempEventSinkCounter = (tempEventSinkCounter + 1))
                    {
                        tempSinkHelper = ((_DAxRenbedorAlprEvents_SinkHelper)(m_aEventSinkHelpers[tempEventSinkCounter]));
                        if (((tempSinkHelper.m_MouseDownDelegate != null) 
                                    && tempSinkHelper.m_MouseDownDelegate.Equals(a)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tempEventSinkCounter);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempEventSinkCounts > 1))
                            {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern for MouseUp.
        /// </summary>
        public void add_MouseUp(_DAxRenbedorAlprEvents_MouseUpEventHandler a)
        {
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            lock(this)
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                tempSinkHelper = new _DAxRenbedorAlprEvents_SinkHelper();
                tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out(tempCookie));
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_MouseUpDelegate = a;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on the MouseUp delegate, with the same last-sink disconnect.
        /// </summary>
        public void remove_MouseUp(_DAxRenbedorAlprEvents_MouseUpEventHandler a)
        {
            int tempEventSinkCounts;
            int tempEventSinkCounter;
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            lock(this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    tempEventSinkCounts = m_aEventSinkHelpers.Count;
                    for (tempEventSinkCounter = 0; (tempEventSinkCounter < tempEventSinkCounts); tempEventSinkCounter = (tempEventSinkCounter + 1))
                    {
                        tempSinkHelper = ((_DAxRenbedorAlprEvents_SinkHelper)(m_aEventSinkHelpers[tempEventSinkCounter]));
                        if (((tempSinkHelper.m_MouseUpDelegate != null) 
                                    && tempSinkHelper.m_MouseUpDelegate.Equals(a)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tempEventSinkCounter);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempEventSinkCounts > 1))
                            {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Same pattern for MouseMove.
        /// </summary>
        public void add_MouseMove(_DAxRenbedorAlprEvents_MouseMoveEventHandler a)
        {
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            int tempCookie;
            lock(this)
            {
                if ((m_ConnectionPoint == null))
                {
                    Init();
                }
                tempSinkHelper = new _DAxRenbedorAlprEvents_SinkHelper();
                tempCookie = 0;
                m_ConnectionPoint.Advise(tempSinkHelper, out(tempCookie));
                tempSinkHelper.m_dwCookie = tempCookie;
                tempSinkHelper.m_MouseMoveDelegate = a;
                m_aEventSinkHelpers.Add(tempSinkHelper);
            }
        }
        
        /// <summary>
        /// Matches on the MouseMove delegate, with the same last-sink disconnect.
        /// </summary>
        public void remove_MouseMove(_DAxRenbedorAlprEvents_MouseMoveEventHandler a)
        {
            int tempEventSinkCounts;
            int tempEventSinkCounter;
            _DAxRenbedorAlprEvents_SinkHelper tempSinkHelper;
            lock(this)
            {
                if ((m_aEventSinkHelpers != null))
                {
                    tempEventSinkCounts = m_aEventSinkHelpers.Count;
                    for (tempEventSinkCounter = 0; (tempEventSinkCounter < tempEventSinkCounts); tempEventSinkCounter = (tempEventSinkCounter + 1))
                    {
                        tempSinkHelper = ((_DAxRenbedorAlprEvents_SinkHelper)(m_aEventSinkHelpers[tempEventSinkCounter]));
                        if (((tempSinkHelper.m_MouseMoveDelegate != null) 
                                    && tempSinkHelper.m_MouseMoveDelegate.Equals(a)))
                        {
                            m_aEventSinkHelpers.RemoveAt(tempEventSinkCounter);
                            m_ConnectionPoint.Unadvise(tempSinkHelper.m_dwCookie);
                            if ((tempEventSinkCounts > 1))
                            {
                                break;
                            }
                            Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Only stores the control as a connection point container; nothing is connected until the
        /// first add. The cast throws InvalidCastException if T does not implement that interface.
        /// </summary>
        public _DAxRenbedorAlprEvents_EventProvider(object T)
        {
            this.m_ConnectionPointContainer = ((IConnectionPointContainer)(T));
        }
        
        /// <summary>
        /// Calls Finalize through reflection. Because Finalize is virtual, the call dispatches to
        /// the override on this object's runtime type.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            // Keeps the garbage collector from calling the finalizer again after it has just run.
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Managed view of the COM control class. With ComImport, the runtime creates the object
    /// through COM by this class GUID, and every method below is implemented by the COM object
    /// rather than in managed code. ComSourceInterfaces names the event interface, and the double
    /// null ends that list.
    /// </summary>
    [ComImport()]
    [ComSourceInterfaces("AxRenbedorAlprLib._DAxRenbedorAlprEvents\0\0")]
    [Guid("B1A964EE-CACF-4F13-98E1-D79EC27589FB")]
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class AxRenbedorAlprClass : _DAxRenbedorAlpr, AxRenbedorAlpr, _DAxRenbedorAlprEvents_Event
    {
        /// <summary>
        /// PreserveSig hands back the COM method's int return as-is rather than turning failure
        /// codes into exceptions. DispId gives the dispatch ID used for the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern int InitializeLib();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern int ReleaseLib();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern int LoadImageFromFile([MarshalAs(UnmanagedType.BStr)] string szFileName);
        
        /// <summary>
        /// The buffer is passed by reference, so only the address of one byte crosses. A caller
        /// passes the first element of a byte array, and buffsize tells the COM side how far to
        /// read.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern int LoadImageFromBmpBuffer(int width, int height, ref byte buffer, int buffsize);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern int LoadImageFromJpegBuffer(int width, int height, ref byte buffer, int buffsize);
        
        /// <summary>
        /// Results arrive through the two ref parameters, which the COM method can write.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern int GetLoadImageSize(ref int width, ref int height);
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern int DrawImage();
        
        /// <summary>
        /// Only the address of a single int crosses. Any further values the COM side reads must sit
        /// right after it in memory, as when an int array is passed by its first element.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern int SetROI(ref int pRect);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        public virtual extern int ResetROI();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        public virtual extern int CreateImageForProcessing();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern int DetectNumberPlate();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern int ClassifyNumberPlate();
        
        /// <summary>
        /// Same ref int form as SetROI, here for data the COM side can write back.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern int GetNumberData(ref int data);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern int SaveNumberImage([MarshalAs(UnmanagedType.BStr)] string szFileName);
        
        /// <summary>
        /// Same ref int form, used for both the setter and the getter of the engine parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(15)]
        public virtual extern int SetEngineParam(ref int param);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(16)]
        public virtual extern int GetEngineParam(ref int param);
        
        /// <summary>
        /// Returns a string marshaled from a BSTR instead of an int status.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(17)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetActivexVersion();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(18)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string GetNumberDataVersion();
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(19)]
        public virtual extern int GetNumberData2(ref int data);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(20)]
        public virtual extern int SetOption(int param);
        
        /// <summary>
        /// Takes a plain int by value where GetNumberData takes ref int, so no address of a managed
        /// variable is passed.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(21)]
        public virtual extern int vGetNumberData(int intptr);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(22)]
        public virtual extern int vGetNumberData2(int intptr);
        
        /// <summary>
        /// By-value counterparts of SetEngineParam and GetEngineParam, in the same form as
        /// vGetNumberData.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern int vSetEngineParam(int intptr);
        
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern int vGetEngineParam(int intptr);
        
        /// <summary>
        /// Four separate ints instead of SetROI's single ref int.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern int vSetROI(int l, int t, int r, int b);

        /// <summary>
        /// Width and height go by reference while the buffer argument is a plain int, the reverse
        /// of LoadImageFromJpegBuffer.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern int vLoadImageFromJpegBuffer(ref int width, ref int height, int intptr, int buffsize);
    }
}
