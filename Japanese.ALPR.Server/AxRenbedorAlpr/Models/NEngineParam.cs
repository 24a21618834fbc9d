/*
 * Engine settings block copied to and from unmanaged memory. Field order and the 4-element array
 * fix its layout at 18 ints, or 72 bytes.
 */
using System.Runtime.InteropServices;

namespace Japanese.ALPR.Server.AxRenbedorAlpr.Models
{
    public struct NEngineParam
    {
        public int iUseAlgorithm1;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iAlgo1BlockSize;

        public int iUseAlgorithm2;
        public int iAlgo2StepNum;
        public int iAlgo2RangeMin;
        public int iAlgo2RangeMax;

        public int iUseAlgorithm3;
        public int iAlgo3StepNum;
        public int iAlgo3RangeMin;
        public int iAlgo3RangeMax;

        public int iWorkImageWidth;

        public int iScoreMode;
        public int iDetectMinScore;
        public int iDetectMinWidth;
        public int iDetectTimeout;
    }
}
