/*
 * Static reference to the main form, set in its constructor.
 */
namespace Japanese.ALPR.Server.Base
{
    public static class Global
    {
        public static MainForm mainForm;
    }
}
