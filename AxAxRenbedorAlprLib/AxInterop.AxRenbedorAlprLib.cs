/*
 * Hosts a COM ActiveX control inside a Windows Forms AxHost and passes calls and events between
 * .NET code and that control. Each public method first checks the `ocx` interface field and then
 * forwards its arguments to the same-named COM method, returning the COM result unchanged.
 * `AttachInterfaces` sets `ocx`. `CreateSink` connects an `AxAxRenbedorAlprEventMulticaster` to
 * the control's event interface, and `DetachSink` disconnects it through the stored cookie. When
 * the COM control fires an event, the multicaster copies the arguments into an event object and
 * calls the matching internal `RaiseOn` method on the parent control, which invokes the public
 * .NET event.
 */
namespace AxAxRenbedorAlprLib {
    
    
    /// <summary>
    /// `DesignTimeVisible(true)` lets the Windows Forms designer show this control.
    /// `ClsidAttribute` names the COM class it wraps, and the constructor below passes the same
    /// GUID without braces.
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{b1a964ee-cacf-4f13-98e1-d79ec27589fb}")]
    public class AxAxRenbedorAlpr : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Typed COM interface of the hosted control. It stays null until `AttachInterfaces`
        /// succeeds, so every wrapper method checks it before use.
        /// </summary>
        private AxRenbedorAlprLib._DAxRenbedorAlpr ocx;
        
        /// <summary>
        /// Sink object that receives the COM control's event callbacks. `CreateSink` builds it with
        /// a back reference to this control.
        /// </summary>
        private AxAxRenbedorAlprEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Connection between the COM control's event source and the multicaster. `CreateSink` sets
        /// it and `DetachSink` disconnects it. If `CreateSink` failed before the assignment, it is
        /// still null and the failure in `DetachSink` is absorbed by that method's catch.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Passes the class GUID to `AxHost`, which uses it to create the COM instance when the
        /// control's handle is created.
        /// </summary>
        public AxAxRenbedorAlpr() : 
        base("b1a964ee-cacf-4f13-98e1-d79ec27589fb") {
        }
        
        /// <summary>
        /// Handlers may change `description` and `cancelDisplay` on the event object; the
        /// multicaster copies those two fields back to the COM caller after all handlers have run.
        /// </summary>
        public event _DAxRenbedorAlprEvents_ErrorEventHandler Error;
        
        /// <summary>
        /// This event is separate from the inherited `Control.Click`. In this code it is raised
        /// only from the multicaster's `Click` callback, always with a fresh empty `EventArgs`.
        /// </summary>
        public event System.EventHandler ClickEvent;
        
        public event System.EventHandler DblClick;
        
        /// <summary>
        /// Mouse events carry the COM control's raw button, shift and coordinate values instead of
        /// `MouseEventArgs`.
        /// </summary>
        public event _DAxRenbedorAlprEvents_MouseDownEventHandler MouseDownEvent;
        
        public event _DAxRenbedorAlprEvents_MouseUpEventHandler MouseUpEvent;
        
        public event _DAxRenbedorAlprEvents_MouseMoveEventHandler MouseMoveEvent;

        /// <summary>
        /// Method InitializeLib
        /// <para>Return int</para><br/>
        /// </summary>
        public virtual int InitializeLib() {
            // `ocx` is null when the control has not attached its COM interface yet, or when the
            // cast in `AttachInterfaces` failed. The exception names the method and marks it as a
            // method call, so the caller can see which call came too early.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("InitializeLib", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The COM method's int result is handed back as is. No value is checked here, so the
            // caller must interpret every status code itself.
            int retVal = this.ocx.InitializeLib();
            return retVal;
        }
        
        /// <summary>
        /// Method ReleaseLib
        /// <para>Return int</para><br/>
        /// </summary>
        public virtual int ReleaseLib() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ReleaseLib", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Same null guard and pass-through as `InitializeLib`; the result is again the raw
            // status from the COM side.
            int retVal = this.ocx.ReleaseLib();
            return retVal;
        }
        
        /// <summary>
        /// Method LoadImageFromFile
        /// <para>Return int</para><br/>
        /// <para>String szFileName</para><br/>
        /// </summary>
        public virtual int LoadImageFromFile(string szFileName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoadImageFromFile", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The file name string is forwarded without any check, so a null or empty name reaches
            // the COM method unchanged.
            int retVal = this.ocx.LoadImageFromFile(szFileName);
            return retVal;
        }
        
        /// <summary>
        /// Method LoadImageFromBmpBuffer
        /// <para>Return int</para><br/>
        /// <para>Int32 width</para><br/>
        /// <para>Int32 height</para><br/>
        /// <para>Byte buffer</para><br/>
        /// <para>Int32 buffsize</para><br/>
        /// </summary>
        public virtual int LoadImageFromBmpBuffer(int width, int height, ref byte buffer, int buffsize) {
            // `buffer` is passed by reference, so the COM method receives the address of a single
            // byte. Only `buffsize` tells it how many bytes lie beyond that address; the wrapper
            // does not compare `buffsize` with any array length.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoadImageFromBmpBuffer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.LoadImageFromBmpBuffer(width, height, ref buffer, buffsize);
            return retVal;
        }
        
        /// <summary>
        /// Method LoadImageFromJpegBuffer
        /// <para>Return int</para><br/>
        /// <para>Int32 width</para><br/>
        /// <para>Int32 height</para><br/>
        /// <para>Byte buffer</para><br/>
        /// <para>Int32 buffsize</para><br/>
        /// </summary>
        public virtual int LoadImageFromJpegBuffer(int width, int height, ref byte buffer, int buffsize) {
            // Same calling pattern as `LoadImageFromBmpBuffer`: width and height go by value, the
            // buffer by reference, and the byte count in `buffsize` is trusted as given.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("LoadImageFromJpegBuffer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.LoadImageFromJpegBuffer(width, height, ref buffer, buffsize);
            return retVal;
        }
        
        /// <summary>
        /// Method GetLoadImageSize
        /// <para>Return int</para><br/>
        /// <para>Int32 width</para><br/>
        /// <para>Int32 height</para><br/>
        /// </summary>
        public virtual int GetLoadImageSize(ref int width, ref int height) {
            // Both sizes are passed by reference, so whatever the COM method writes lands in the
            // caller's variables. For example, with `int w = 0, h = 0`, after
            // `GetLoadImageSize(ref w, ref h)` the two variables hold the values the control
            // stored.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetLoadImageSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetLoadImageSize(ref width, ref height);
            return retVal;
        }
        
        /// <summary>
        /// Method DrawImage
        /// <para>Return int</para><br/>
        /// </summary>
        public virtual int DrawImage() {
            // Takes no arguments; the COM side works on whatever image state earlier load calls
            // left in the control.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DrawImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DrawImage();
            return retVal;
        }
        
        /// <summary>
        /// Method SetROI
        /// <para>Return int</para><br/>
        /// <para>Int32 pRect</para><br/>
        /// </summary>
        public virtual int SetROI(ref int pRect) {
            // `pRect` is passed by reference, so the COM method gets the variable's address and
            // can also write back into it. `vSetROI` below takes four separate values instead.
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetROI", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetROI(ref pRect);
            return retVal;
        }
        
        /// <summary>
        /// Method ResetROI
        /// <para>Return int</para><br/>
        /// </summary>
        public virtual int ResetROI() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ResetROI", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Forwarded with no arguments; the null guard is the only local logic.
            int retVal = this.ocx.ResetROI();
            return retVal;
        }
        
        /// <summary>
        /// Method CreateImageForProcessing
        /// <para>Return int</para><br/>
        /// </summary>
        public virtual int CreateImageForProcessing() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CreateImageForProcessing", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // This method and the two that follow take no arguments. They act on state the COM
            // control keeps between calls, and each returns the raw status code.
            int retVal = this.ocx.CreateImageForProcessing();
            return retVal;
        }
        
        /// <summary>
        /// Method DetectNumberPlate
        /// <para>Return int</para><br/>
        /// </summary>
        public virtual int DetectNumberPlate() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DetectNumberPlate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DetectNumberPlate();
            return retVal;
        }
        
        /// <summary>
        /// Method ClassifyNumberPlate
        /// <para>Return int</para><br/>
        /// </summary>
        public virtual int ClassifyNumberPlate() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ClassifyNumberPlate", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.ClassifyNumberPlate();
            return retVal;
        }
        
        /// <summary>
        /// Method GetNumberData
        /// <para>Return int</para><br/>
        /// <para>Int32 data</para><br/>
        /// </summary>
        public virtual int GetNumberData(ref int data) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNumberData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // `data` is passed by reference; the value the COM method writes there reaches the
            // caller's variable when the call returns.
            int retVal = this.ocx.GetNumberData(ref data);
            return retVal;
        }
        
        /// <summary>
        /// Method SaveNumberImage
        /// <para>Return int</para><br/>
        /// <para>String szFileName</para><br/>
        /// </summary>
        public virtual int SaveNumberImage(string szFileName) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SaveNumberImage", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The target file name is forwarded unchanged, exactly as in `LoadImageFromFile`.
            int retVal = this.ocx.SaveNumberImage(szFileName);
            return retVal;
        }
        
        /// <summary>
        /// Method SetEngineParam
        /// <para>Return int</para><br/>
        /// <para>Int32 param</para><br/>
        /// </summary>
        public virtual int SetEngineParam(ref int param) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetEngineParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // `param` is passed by reference, giving the COM method the address of the caller's
            // int.
            int retVal = this.ocx.SetEngineParam(ref param);
            return retVal;
        }
        
        /// <summary>
        /// Method GetEngineParam
        /// <para>Return int</para><br/>
        /// <para>Int32 param</para><br/>
        /// </summary>
        public virtual int GetEngineParam(ref int param) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetEngineParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Same by-reference pattern as `SetEngineParam`; a value written by the COM method
            // appears in the caller's variable.
            int retVal = this.ocx.GetEngineParam(ref param);
            return retVal;
        }
        
        /// <summary>
        /// Method GetActivexVersion
        /// <para>Return String</para><br/>
        /// </summary>
        public virtual string GetActivexVersion() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetActivexVersion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Returns a string rather than a status code; COM interop converts the returned string
            // into a .NET string.
            string retVal = this.ocx.GetActivexVersion();
            return retVal;
        }
        
        /// <summary>
        /// Method GetNumberDataVersion
        /// <para>Return String</para><br/>
        /// </summary>
        public virtual string GetNumberDataVersion() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNumberDataVersion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.GetNumberDataVersion();
            return retVal;
        }
        
        /// <summary>
        /// Method GetNumberData2
        /// <para>Return int</para><br/>
        /// <para>Int32 data</para><br/>
        /// </summary>
        public virtual int GetNumberData2(ref int data) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetNumberData2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Same by-reference pattern as `GetNumberData`, forwarded to a separate COM method.
            int retVal = this.ocx.GetNumberData2(ref data);
            return retVal;
        }
        
        /// <summary>
        /// Method SetOption
        /// <para>Return int</para><br/>
        /// <para>Int32 param</para><br/>
        /// </summary>
        public virtual int SetOption(int param) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetOption", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Unlike the `param` methods above, this one passes its value by value, so nothing is
            // written back.
            int retVal = this.ocx.SetOption(param);
            return retVal;
        }
        
        /// <summary>
        /// Method vGetNumberData
        /// <para>Return int</para><br/>
        /// <para>Int32 intptr</para><br/>
        /// </summary>
        public virtual int vGetNumberData(int intptr) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("vGetNumberData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // `intptr` is a plain 32-bit int passed by value, so whatever the caller supplies must
            // fit in `Int32`. The wrapper performs no conversion from `IntPtr`.
            int retVal = this.ocx.vGetNumberData(intptr);
            return retVal;
        }
        
        /// <summary>
        /// Method vGetNumberData2
        /// <para>Return int</para><br/>
        /// <para>Int32 intptr</para><br/>
        /// </summary>
        public virtual int vGetNumberData2(int intptr) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("vGetNumberData2", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Same plain-int argument as `vGetNumberData`, forwarded to a separate COM method.
            int retVal = this.ocx.vGetNumberData2(intptr);
            return retVal;
        }
        
        /// <summary>
        /// Method vSetEngineParam
        /// <para>Return int</para><br/>
        /// <para>Int32 intptr</para><br/>
        /// </summary>
        public virtual int vSetEngineParam(int intptr) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("vSetEngineParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The `v` methods take an int by value where their non-`v` counterparts take a
            // reference, so nothing is written back through the argument.
            int retVal = this.ocx.vSetEngineParam(intptr);
            return retVal;
        }
        
        /// <summary>
        /// Method vGetEngineParam
        /// <para>Return int</para><br/>
        /// <para>Int32 intptr</para><br/>
        /// </summary>
        public virtual int vGetEngineParam(int intptr) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("vGetEngineParam", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Same plain-int pattern as `vSetEngineParam`.
            int retVal = this.ocx.vGetEngineParam(intptr);
            return retVal;
        }
        
        /// <summary>
        /// Method vSetROI
        /// <para>Return int</para><br/>
        /// <para>Int32 l</para><br/>
        /// <para>Int32 t</para><br/>
        /// <para>Int32 r</para><br/>
        /// <para>Int32 b</para><br/>
        /// </summary>
        public virtual int vSetROI(int l, int t, int r, int b) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("vSetROI", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // The four values are forwarded by value in the order `l`, `t`, `r`, `b`; the wrapper
            // checks neither their order nor their range.
            int retVal = this.ocx.vSetROI(l, t, r, b);
            return retVal;
        }
        
        /// <summary>
        /// Method vLoadImageFromJpegBuffer
        /// <para>Return int</para><br/>
        /// <para>Int32 width</para><br/>
        /// <para>Int32 height</para><br/>
        /// <para>Int32 intptr</para><br/>
        /// <para>Int32 buffsize</para><br/>
        /// </summary>
        public virtual int vLoadImageFromJpegBuffer(ref int width, ref int height, int intptr, int buffsize) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("vLoadImageFromJpegBuffer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            // Here `width` and `height` are by reference while the buffer is a plain int, the
            // reverse of `LoadImageFromJpegBuffer`, so the size values can come back from the COM
            // side.
            int retVal = this.ocx.vLoadImageFromJpegBuffer(ref width, ref height, intptr, buffsize);
            return retVal;
        }
        
        /// <summary>
        /// CreateSink
        /// </summary>
        protected override void CreateSink() {
            // The multicaster must exist before the cookie is created, because creating the cookie
            // registers that object with the COM control's connection point for the event
            // interface. Any failure is absorbed, which leaves the wrapper methods usable while no
            // events are raised.
            try {
                this.eventMulticaster = new AxAxRenbedorAlprEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(AxRenbedorAlprLib._DAxRenbedorAlprEvents));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// DetachSink
        /// </summary>
        protected override void DetachSink() {
            try {
                // Releasing the connection stops COM callbacks into the multicaster. Any
                // exception, including one from a cookie that was never set, is absorbed.
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// AttachInterfaces
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                // This is the only place ocx is assigned. If the object does not implement
                // _DAxRenbedorAlpr, the cast exception is absorbed and ocx stays null. Every
                // wrapper method then throws InvalidActiveXStateException instead of reaching the
                // engine.
                this.ocx = ((AxRenbedorAlprLib._DAxRenbedorAlpr)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Called only from the multicaster. The null check skips raising when no handler is
        /// attached; the sender is this control, not the COM object.
        /// </summary>
        internal void RaiseOnError(object sender, _DAxRenbedorAlprEvents_ErrorEvent e) {
            if ((this.Error != null)) {
                this.Error(sender, e);
            }
        }
        
        /// <summary>
        /// Same null-checked raise pattern as `RaiseOnError`; it is reached only through the
        /// multicaster's `Click` method.
        /// </summary>
        internal void RaiseOnClickEvent(object sender, System.EventArgs e) {
            if ((this.ClickEvent != null)) {
                this.ClickEvent(sender, e);
            }
        }
        
        internal void RaiseOnDblClick(object sender, System.EventArgs e) {
            if ((this.DblClick != null)) {
                this.DblClick(sender, e);
            }
        }
        
        internal void RaiseOnMouseDownEvent(object sender, _DAxRenbedorAlprEvents_MouseDownEvent e) {
            if ((this.MouseDownEvent != null)) {
                this.MouseDownEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseUpEvent(object sender, _DAxRenbedorAlprEvents_MouseUpEvent e) {
            if ((this.MouseUpEvent != null)) {
                this.MouseUpEvent(sender, e);
            }
        }
        
        internal void RaiseOnMouseMoveEvent(object sender, _DAxRenbedorAlprEvents_MouseMoveEvent e) {
            if ((this.MouseMoveEvent != null)) {
                this.MouseMoveEvent(sender, e);
            }
        }
    }
    
    /// <summary>
    ///_DAxRenbedorAlprEvents_ErrorEventHandler에 대한 ErrorEvent.
    ///</summary>
    public class _DAxRenbedorAlprEvents_ErrorEvent {
        
        /// <summary>
        /// All fields are public and mutable so that handlers can edit them. Only `description` and
        /// `cancelDisplay` are copied back to the COM caller; edits to the other fields are
        /// discarded.
        /// </summary>
        public short number;
        
        public string description;
        
        public int scode;
        
        public string source;
        
        public string helpFile;
        
        public int helpContext;
        
        public bool cancelDisplay;
        
        /// <summary>
        /// Copies each COM argument into the matching field with no conversion.
        /// </summary>
        public _DAxRenbedorAlprEvents_ErrorEvent(short number, string description, int scode, string source, string helpFile, int helpContext, bool cancelDisplay) {
            this.number = number;
            this.description = description;
            this.scode = scode;
            this.source = source;
            this.helpFile = helpFile;
            this.helpContext = helpContext;
            this.cancelDisplay = cancelDisplay;
        }
    }
    
    /// <summary>
    ///_DAxRenbedorAlprEvents_MouseDownEventHandler에 대한 MouseDownEvent.
    ///</summary>
    public class _DAxRenbedorAlprEvents_MouseDownEvent {
        
        /// <summary>
        /// Button and shift arrive as COM shorts and `x` and `y` as ints; none of them is
        /// converted.
        /// </summary>
        public short button;
        
        public short shift;
        
        public int x;
        
        public int y;
        
        /// <summary>
        /// Stores the four callback values exactly as received.
        /// </summary>
        public _DAxRenbedorAlprEvents_MouseDownEvent(short button, short shift, int x, int y) {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    ///_DAxRenbedorAlprEvents_MouseUpEventHandler에 대한 MouseUpEvent.
    ///</summary>
    public class _DAxRenbedorAlprEvents_MouseUpEvent {
        
        public short button;
        
        public short shift;
        
        public int x;
        
        public int y;
        
        /// <summary>
        /// Same layout and copying as `_DAxRenbedorAlprEvents_MouseDownEvent`.
        /// </summary>
        public _DAxRenbedorAlprEvents_MouseUpEvent(short button, short shift, int x, int y) {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    ///_DAxRenbedorAlprEvents_MouseMoveEventHandler에 대한 MouseMoveEvent.
    ///</summary>
    public class _DAxRenbedorAlprEvents_MouseMoveEvent {
        
        public short button;
        
        public short shift;
        
        public int x;
        
        public int y;
        
        /// <summary>
        /// Same layout and copying as the other two mouse event classes.
        /// </summary>
        public _DAxRenbedorAlprEvents_MouseMoveEvent(short button, short shift, int x, int y) {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
    
    /// <summary>
    /// `ClassInterfaceType.None` generates no class interface, so COM reaches this object only
    /// through the implemented `_DAxRenbedorAlprEvents` interface that the connection point
    /// expects.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxAxRenbedorAlprEventMulticaster : AxRenbedorAlprLib._DAxRenbedorAlprEvents {
        
        /// <summary>
        /// Back reference used to raise the .NET events on the hosting control.
        /// </summary>
        private AxAxRenbedorAlpr parent;
        
        public AxAxRenbedorAlprEventMulticaster(AxAxRenbedorAlpr parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// `description` and `cancelDisplay` are by-reference COM arguments. After all handlers
        /// run, they are read back from the single shared event object. For example, if a handler
        /// sets `e.cancelDisplay = true`, the COM caller sees `true` on return. A later handler
        /// also sees edits made by an earlier one.
        /// </summary>
        public virtual void Error(short number, ref string description, int scode, string source, string helpFile, int helpContext, ref bool cancelDisplay) {
            _DAxRenbedorAlprEvents_ErrorEvent e = new _DAxRenbedorAlprEvents_ErrorEvent(number, description, scode, source, helpFile, helpContext, cancelDisplay);
            this.parent.RaiseOnError(this.parent, e);
            description = e.description;
            cancelDisplay = e.cancelDisplay;
        }
        
        /// <summary>
        /// Creates a new empty `EventArgs` for every callback and passes the parent control as
        /// sender.
        /// </summary>
        public virtual void Click() {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnClickEvent(this.parent, e);
        }
        
        public virtual void DblClick() {
            System.EventArgs e = new System.EventArgs();
            this.parent.RaiseOnDblClick(this.parent, e);
        }
        
        /// <summary>
        /// Wraps the four raw values without translating them into Windows Forms mouse types.
        /// </summary>
        public virtual void MouseDown(short button, short shift, int x, int y) {
            _DAxRenbedorAlprEvents_MouseDownEvent e = new _DAxRenbedorAlprEvents_MouseDownEvent(button, shift, x, y);
            this.parent.RaiseOnMouseDownEvent(this.parent, e);
        }
        
        public virtual void MouseUp(short button, short shift, int x, int y) {
            _DAxRenbedorAlprEvents_MouseUpEvent e = new _DAxRenbedorAlprEvents_MouseUpEvent(button, shift, x, y);
            this.parent.RaiseOnMouseUpEvent(this.parent, e);
        }
        
        /// <summary>
        /// Called for each mouse move the COM control reports; each call allocates a new event
        /// object.
        /// </summary>
        public virtual void MouseMove(short button, short shift, int x, int y) {
            _DAxRenbedorAlprEvents_MouseMoveEvent e = new _DAxRenbedorAlprEvents_MouseMoveEvent(button, shift, x, y);
            this.parent.RaiseOnMouseMoveEvent(this.parent, e);
        }
    }
    
    /// <summary>
    /// Handler signature for the `Error` event. The event object is a mutable class, so changes
    /// made by handlers are visible to the multicaster afterwards.
    /// </summary>
    public delegate void _DAxRenbedorAlprEvents_ErrorEventHandler(object sender, _DAxRenbedorAlprEvents_ErrorEvent e);
    
    public delegate void _DAxRenbedorAlprEvents_MouseDownEventHandler(object sender, _DAxRenbedorAlprEvents_MouseDownEvent e);
    
    public delegate void _DAxRenbedorAlprEvents_MouseMoveEventHandler(object sender, _DAxRenbedorAlprEvents_MouseMoveEvent e);
    
    public delegate void _DAxRenbedorAlprEvents_MouseUpEventHandler(object sender, _DAxRenbedorAlprEvents_MouseUpEvent e);
}
