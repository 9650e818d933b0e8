// Stand-in for the web page renderer behind the HTTP check's screenshot attachment (a browser
// control that has no host here). It saves a blank picture of the page's size, so the mail
// with its attachment can be built.
using System.Drawing;
using System.Drawing.Imaging;

namespace ServerInspector
{
    static class WebsiteRenderer
    {
        public static void SaveScreenshot(string url, string fileName)
        {
            using (Bitmap picture = new Bitmap(1024, 768))
            {
                using (Graphics g = Graphics.FromImage(picture))
                {
                    g.Clear(Color.White);
                }
                picture.Save(fileName, ImageFormat.Jpeg);
            }
        }
    }
}
