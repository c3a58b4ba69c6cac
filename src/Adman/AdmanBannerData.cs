/*
 * Holds a banner's URL, width and height, set once in the constructor. Player prints it as url
 * followed by widthxheight.
 */
namespace Adman
{
    public class AdmanBannerData
    {
        public readonly string url;
        public readonly int width;
        public readonly int height;

        public AdmanBannerData(string url, int width, int height)
        {
            this.url = url;
            this.width = width;
            this.height = height;
        }
    }
}
