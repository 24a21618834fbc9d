// Stand-in for the maker's native library ObdeNixLicenseKeyCpp, which hides the licence private
// key. It holds no key text: the key is empty, so no licence key decodes with it.
namespace ObdeNixLicenseKeyCpp
{
    public class Const
    {
        public string GetDefaultLicensePrivateKey()
        {
            return string.Empty;
        }
    }
}
