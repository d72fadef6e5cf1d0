using System.ComponentModel.Composition;

namespace Microsoft.Samples.PictureViewer
{
    // The albums of the "Stub" account, downloaded in AlbumPackages.xap once a user logs in.
    public class SampleAlbums
    {
        /// <summary>
        /// The albums hold 3, 2 and 0 photos, in this order, which the login test expects.
        /// </summary>
        [Export]
        public PhotoAlbum FirstAlbum = new PhotoAlbum { Pictures = { new Photo(), new Photo(), new Photo() } };

        [Export]
        public PhotoAlbum SecondAlbum = new PhotoAlbum { Pictures = { new Photo(), new Photo() } };

        [Export]
        public PhotoAlbum EmptyAlbum = new PhotoAlbum();
    }
}
