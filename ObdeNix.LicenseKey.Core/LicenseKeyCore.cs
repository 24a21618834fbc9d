using System;
using Newtonsoft.Json;

namespace ObdeNix.LicenseKey.Core
{
    /// <summary>
    /// What a licence key grants.
    /// </summary>
    public class LicenseKeyInfo
    {
        public string FeaturesSupport { get; set; }

        public int ALPRCountryCode { get; set; }

        public int NumOfCameraSupport { get; set; }

        /// <summary>
        /// Days of use that the licence grants.
        /// </summary>
        public double LicenseUsedTime { get; set; }
    }

    /// <summary>
    /// The licence as the registration program stores it for one machine.
    /// </summary>
    public class RegeditLicenseKeyInfo
    {
        public string WinUUID { get; set; }

        public string ExperimentDateExpiresFormat { get; set; }

        public LicenseKeyInfo LicenseKeyInfo { get; set; } = new LicenseKeyInfo();
    }

    public class LicenseKeyCore
    {
        /// <summary>
        /// The decrypted key data (JSON with WinUUID and LicenseKeyInfo) as the stored licence,
        /// expiring LicenseUsedTime days from today.
        /// </summary>
        public RegeditLicenseKeyInfo ConvertLicenseKeyInfoToRegeditLicenseKeyInfo(string data)
        {
            var info = JsonConvert.DeserializeObject<RegeditLicenseKeyInfo>(data);
            info.ExperimentDateExpiresFormat = DateTime.Now.AddDays(info.LicenseKeyInfo.LicenseUsedTime).ToString("yyyy-MM-dd");
            return info;
        }

        public string ConvertRegeditLicenseInfoToStringFormat(RegeditLicenseKeyInfo info)
        {
            return JsonConvert.SerializeObject(info);
        }
    }
}
