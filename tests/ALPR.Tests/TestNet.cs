/*
 * Test helpers. FreePort binds a loopback listener to port 0 so the OS assigns an unused port,
 * reads that port and releases it. Png returns the bytes of a blank 32x16 PNG image.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace ALPR.Tests
{
    public static class TestNet
    {
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 left the choice to the OS, so the bound endpoint is the only place to learn
            // it.
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static byte[] Png()
        {
            using (var bitmap = new Bitmap(32, 16))
            using (var stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
