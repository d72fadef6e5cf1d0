/*
 * Holds an album's photos in one observable list created with the album.
 */
using System.Collections.ObjectModel;

namespace Microsoft.Samples.PictureViewer
{
    public class PhotoAlbum
    {
        private ObservableCollection<Photo> _pictures = new ObservableCollection<Photo>();

        /// <summary>
        /// This property has only a getter, so initializers add to the existing list rather than
        /// replace it.
        /// </summary>
        public ObservableCollection<Photo> Pictures
        {
            get
            {
                return _pictures;
            }
        }
    }
}
