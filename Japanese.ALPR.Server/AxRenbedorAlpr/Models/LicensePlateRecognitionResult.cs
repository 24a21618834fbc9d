/*
 * Managed result of one recognition, built from the engine's NNumberData and returned to the test
 * button or serialized for web clients.
 */
using System.Drawing;

namespace Japanese.ALPR.Server.AxRenbedorAlpr.Models
{
    public class LicensePlateRecognitionResult
    {
        public string LicensePlate { get; set; }

        public float Confidence { get; set; }

        public Rectangle Rect { get; set; }

        public string PlateColor { get; set; }

        public string[] AreaPlates { get; set; }

        public float[] AreaConfidences { get; set; }

        public LicensePlateRecognitionResult()
        {
        }

        public LicensePlateRecognitionResult(NNumberData numdata)
        {
            // Concatenation runs area, class, kana, number, which is the reverse of the first and
            // last fields' order in NNumberData.
            LicensePlate = numdata.szArea + numdata.szClass + numdata.szKana + numdata.szNumber;

            // Index i of AreaPlates pairs with index i of AreaConfidences.
            AreaPlates = new string[4];
            AreaPlates[0] = numdata.szArea;
            AreaPlates[1] = numdata.szClass;
            AreaPlates[2] = numdata.szKana;
            AreaPlates[3] = numdata.szNumber;

            AreaConfidences = new float[4];
            AreaConfidences[0] = numdata.fAccArea;
            AreaConfidences[1] = numdata.fAccClass;
            AreaConfidences[2] = numdata.fAccKana;
            AreaConfidences[3] = numdata.fAccNumber;

            Confidence = numdata.fAccTotal;
            // Stored as the raw number in text, so 1 becomes "1", matching NPLATE_COLOR_PRIVATE.
            PlateColor = numdata.iPlateColor.ToString();
        }
    }
}
