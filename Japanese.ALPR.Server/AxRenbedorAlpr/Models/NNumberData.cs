/*
 * Native recognition output read with PtrToStructure. With the default Ansi char set, each text
 * field is a 16-byte buffer cut at its first null, and the struct totals 132 bytes.
 */
using System.Runtime.InteropServices;

namespace Japanese.ALPR.Server.AxRenbedorAlpr.Models
{
    public struct NNumberData
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szNumber;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szClass;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szKana;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
        public string szArea;

        public float fAccNumber;
        public float fAccClass;
        public float fAccKana;
        public float fAccArea;
        public float fAccTotal;

        public int iPlateSize;
        public int iPlateColor;
        public int iThreshold;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iVertexX;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public int[] iVertexY;

        public int iAlgorithmNo;
    }
}
