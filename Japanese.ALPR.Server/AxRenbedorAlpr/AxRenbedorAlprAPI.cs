/*
 * Wraps the engine's ActiveX control and turns its call sequence into one recognition result.
 * InitializeLib stores the control, starts the library and round-trips the engine parameters.
 * Recognition then loads an image file, runs detection and classification, copies the native
 * result into a LicensePlateRecognitionResult and writes it to the main form's labels. Each engine
 * call is checked against NALPR_SUCCESS, and every failure except vSetEngineParam becomes an
 * exception. RecognitionInvoke lets callers on other threads run Recognition on the form's UI
 * thread, which owns both the control and the labels.
 */
using System;
using System.Runtime.InteropServices;
using Japanese.ALPR.Server.AxRenbedorAlpr.Models;
using Japanese.ALPR.Server.Base;

namespace Japanese.ALPR.Server.AxRenbedorAlpr
{
    public class AxRenbedorAlprAPI
    {
        /// <summary>
        /// Set only by InitializeLib, so any recognition call made before it fails on this null
        /// reference.
        /// </summary>
        private AxAxRenbedorAlprLib.AxAxRenbedorAlpr _axRenbedorAlpr;
        /// <summary>
        /// Filled from the engine during initialization and written back unchanged.
        /// </summary>
        private NEngineParam _nEngineParam;

        /// <summary>
        /// Created lazily by Instance.
        /// </summary>
        private static AxRenbedorAlprAPI _instance;

        public void InitializeLib(AxAxRenbedorAlprLib.AxAxRenbedorAlpr axRenbedorAlpr)
        {
            this._axRenbedorAlpr = axRenbedorAlpr;

            // The control is stored before this check so that GetEngineParam, which runs next, can
            // use it.
            if (axRenbedorAlpr.InitializeLib() != Const.NALPR_SUCCESS)
            {
                throw new Exception("Initialize AxAxRenbedorAlpr Lib Fail!");
            }

            GetEngineParam();
        }

        private void GetEngineParam()
        {
            // Unmanaged buffer of Marshal.SizeOf(NEngineParam), which is 72 bytes; it is freed on
            // each exit path below.
            IntPtr ptrParam = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NEngineParam)));

            // The control takes the address as an int, so the buffer must lie below 2^31;
            // otherwise IntPtr.ToInt32 throws OverflowException.
            if (_axRenbedorAlpr.vGetEngineParam(ptrParam.ToInt32()) != Const.NALPR_SUCCESS)
            {
                Marshal.FreeHGlobal(ptrParam);
                throw new Exception("Get NEngineParam Fail");
            }

            _nEngineParam = (NEngineParam)Marshal.PtrToStructure(ptrParam, typeof(NEngineParam));

            // Copies the values just read back into the same buffer, so vSetEngineParam receives
            // exactly what the engine reported. Any change to _nEngineParam made before this line
            // would be what alters the settings.
            Marshal.StructureToPtr(_nEngineParam, ptrParam, false);

            if (_axRenbedorAlpr.vSetEngineParam(ptrParam.ToInt32()) != Const.NALPR_SUCCESS)
            {
                Marshal.FreeHGlobal(ptrParam);
                // A failed set is dropped silently, and initialization still counts as successful.
                return;
            }
            Marshal.FreeHGlobal(ptrParam);
        }

        public LicensePlateRecognitionResult Recognition(string fileName)
        {
            try
            {
                // The engine keeps the loaded image internally, and the detect and classify steps
                // below work on it.
                if (_axRenbedorAlpr.LoadImageFromFile(fileName) != Const.NALPR_SUCCESS)
                {
                    throw new Exception("LoadImageFromFile fail");
                }

                DetectNumberPlate();

                var result = ClassifyNumberPlate();

                // These control writes require the UI thread. The test button already runs there,
                // and web requests reach this method through RecognitionInvoke.
                Global.mainForm.LicensePlateLabel.Text = result.LicensePlate;
                Global.mainForm.ConfidenceLabel.Text = result.Confidence.ToString() + "%";
                Global.mainForm.TimeLabel.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                return result;
            }
            catch (Exception exception)
            {
                // The labels show a fallback, then the same exception is rethrown so callers still
                // see the failure.
                Global.mainForm.LicensePlateLabel.Text = "Not recognized";
                Global.mainForm.ConfidenceLabel.Text = "0.0%";
                Global.mainForm.TimeLabel.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss");

                throw exception;
            }

        }


        public LicensePlateRecognitionResult RecognitionInvoke(string fileName)
        {
            string errMsg = null;

            LicensePlateRecognitionResult value = null;

            // Control.Invoke blocks until the delegate finishes, so value and errMsg are settled
            // before they are read below. Only the message crosses threads, and it is rethrown as
            // a plain Exception.
            Global.mainForm.Invoke((Action)(() =>
            {
                try
                {
                    value = this.Recognition(fileName);
                }
                catch (Exception exception)
                {
                    errMsg = exception.Message;
                }
            }));

            if (errMsg != null)
            {
                throw new Exception(errMsg);
            }

            return value;
        }

        private void DetectNumberPlate()
        {
            int width = 0;
            int height = 0;

            if (_axRenbedorAlpr.GetLoadImageSize(ref width, ref height) != Const.NALPR_SUCCESS)
            {
                throw new Exception("GetLoadImageSize fail");
            }

            // These steps must succeed in this order. The first failing call aborts the rest, and
            // its message, such as "Not found number plate", becomes the exception text.
            if (_axRenbedorAlpr.ResetROI() != Const.NALPR_SUCCESS)
            {
                throw new Exception("ResetROI fail");
            }

            if (_axRenbedorAlpr.DrawImage() != Const.NALPR_SUCCESS)
            {
                throw new Exception("DrawImage fail");
            }

            if (_axRenbedorAlpr.CreateImageForProcessing() != Const.NALPR_SUCCESS)
            {
                throw new Exception("CreateImageForProcessing fail");
            }

            if (_axRenbedorAlpr.DetectNumberPlate() != Const.NALPR_SUCCESS)
            {
                throw new Exception("Not found number plate");
            }
        }

        private LicensePlateRecognitionResult ClassifyNumberPlate()
        {
            if (_axRenbedorAlpr.ClassifyNumberPlate() != Const.NALPR_SUCCESS)
            {
                throw new Exception("ClassifyNumberPlate fail");
            }

            // Sized to NNumberData, which is 132 bytes.
            IntPtr ptrNumData = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NNumberData)));

            if (_axRenbedorAlpr.vGetNumberData(ptrNumData.ToInt32()) != Const.NALPR_SUCCESS)
            {
                Marshal.FreeHGlobal(ptrNumData);
                throw new Exception("vGetNumberData fail!");
            }

            // PtrToStructure copies the data into managed memory, so freeing the buffer afterwards
            // is safe for the result.
            var value = new LicensePlateRecognitionResult((NNumberData)Marshal.PtrToStructure(ptrNumData, typeof(NNumberData)));

            Marshal.FreeHGlobal(ptrNumData);

            return value;
        }

        public static AxRenbedorAlprAPI Instance
        {
            get
            {
                // Not locked; the first caller creates the instance.
                if (_instance == null)
                {
                    _instance = new AxRenbedorAlprAPI();
                }

                return _instance;
            }
        }
    }
}
