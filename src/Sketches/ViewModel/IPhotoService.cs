/*
 * Describes the photo navigation a view model exposes: the album list, the current album and
 * photo, commands stepping each of them, and change events.
 */
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Samples.PictureViewer
{
    public interface IPhotoService
    {
        event EventHandler CollectionChanged;

        event EventHandler SelectionChanged;

        PhotoAlbum SelectedAlbum
        { get; set; }

        Photo SelectedPhoto
        { get; set; }

        ObservableCollection<PhotoAlbum> PhotoAlbums
        { get; set; }

        void SelectNextPhoto();

        void SelectPreviousPhoto();

        void SelectNextAlbum();

        void SelectPreviousAlbum();
    }
}
