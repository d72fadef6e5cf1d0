/*
 * Holds the loaded photo albums and the current selection as two indices, an album index and a
 * photo index within that album, with -1 meaning none. The selection setters and the relative
 * navigation methods update both indices together and raise SelectionChanged only when one of them
 * actually changed. Replacing the album list, or adding albums to it, resets the selection to the
 * first photo of the first album and always raises SelectionChanged. CollectionChanged is relayed
 * for every change of the list. Navigation needs a loaded, selected album and wraps around at
 * either end.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;

namespace Microsoft.Samples.PictureViewer
{
    [Export(typeof(IPhotoService))]
    public class PhotoService : IPhotoService
    {
        private ObservableCollection<PhotoAlbum> _photoAlbums;
        /// <summary>
        /// Index into _photoAlbums, or -1 when no album is selected; the getters treat any
        /// out-of-range value as no selection too.
        /// </summary>
        private int _selectedAlbum;
        /// <summary>
        /// Index into the selected album's Pictures, or -1; it only has meaning together with
        /// _selectedAlbum.
        /// </summary>
        private int _selectedPhoto;

        public PhotoService()
        {
            _photoAlbums = new ObservableCollection<PhotoAlbum>();
            _selectedAlbum = -1;
            _selectedPhoto = -1;
        }

        public event EventHandler CollectionChanged;

        public event EventHandler SelectionChanged;

        public PhotoAlbum SelectedAlbum
        {
            get
            {
                // Removing albums does not touch the stored index, so an index left past the end
                // reads as null here instead of throwing.
                if (_selectedAlbum < 0 || _selectedAlbum >= _photoAlbums.Count)
                {
                    return null;
                }

                return _photoAlbums[_selectedAlbum];
            }
            set
            {
                // Null is ignored, so this setter cannot clear the selection; an album not in the
                // list clears it by mapping to index -1.
                if (value != null)
                {
                    // we need to make sure the selected album has really changed because we don't want to always generate
                    // selection changed events, and the selected photo needs to get updated also
                    int newSelectedAlbum = (PhotoAlbums.Contains(value) ? _photoAlbums.IndexOf(value) : -1);
                    if (_selectedAlbum != newSelectedAlbum)
                    {
                        _selectedAlbum = newSelectedAlbum;
                        // Reads the new album back through the getter and points at its first
                        // picture, or -1 when the album is empty or was not found.
                        _selectedPhoto = (this.SelectedAlbum == null ? -1 : (this.SelectedAlbum.Pictures.Count > 0 ? 0 : -1));

                        if (SelectionChanged != null)
                        {
                            SelectionChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        public Photo SelectedPhoto
        {
            get
            {
                PhotoAlbum selAlbum = this.SelectedAlbum;

                if (selAlbum == null || _selectedPhoto < 0 || _selectedPhoto >= selAlbum.Pictures.Count)
                {
                    return null;
                }

                return selAlbum.Pictures[_selectedPhoto];
            }
            set
            {
                if (value != null)
                {
                    // find the albums that contains the input photo
                    IEnumerable<PhotoAlbum> albumssContainingPhoto = this.PhotoAlbums.Where(
                        photoAlbum =>
                        {
                            return photoAlbum.Pictures.Contains(value);
                        });

                    // A photo found in no album, or in more than one, resolves to no album.
                    // Example: a photo shared by two albums gives null here, Contains(null) is
                    // false, and both indices become -1.
                    PhotoAlbum selectedAlbum = (albumssContainingPhoto.Count() == 1 ? albumssContainingPhoto.First() : null);

                    // we need to make sure the selected photo and selected album have really changed because we don't want to always generate
                    // selection changed events
                    int newSelectedAlbum = (PhotoAlbums.Contains(selectedAlbum) ? _photoAlbums.IndexOf(selectedAlbum) : -1);
                    int newSelectedPhoto = (selectedAlbum == null ? -1 : selectedAlbum.Pictures.IndexOf(value));
                    if (_selectedAlbum != newSelectedAlbum || _selectedPhoto != newSelectedPhoto)
                    {
                        _selectedAlbum = newSelectedAlbum;
                        _selectedPhoto = newSelectedPhoto;

                        if (SelectionChanged != null)
                        {
                            SelectionChanged(this, EventArgs.Empty);
                        }
                    }
                }
            }
        }

        public void SelectNextPhoto()
        {
            ChangeSelectionRelative(0, 1);
        }

        public void SelectPreviousPhoto()
        {
            ChangeSelectionRelative(0, -1);
        }

        public void SelectNextAlbum()
        {
            ChangeSelectionRelative(1, 0);
        }

        public void SelectPreviousAlbum()
        {
            ChangeSelectionRelative(-1, 0);
        }

        /// <summary>
        /// Moves the album index by albumRelativeIndex, or, when the album stays the same, the
        /// photo index by photoRelativeIndex, wrapping each modulo its count.
        /// </summary>
        private void ChangeSelectionRelative(int albumRelativeIndex, int photoRelativeIndex)
        {
            if (_photoAlbums.Count == 0)
            {
                throw new InvalidOperationException("Cannot change album selection because there are no albums loaded.");
            }
            // An album with no photos still counts as selected; only -1 is rejected.
            if (_selectedAlbum == -1)
            {
                throw new InvalidOperationException("No album is currently selected.");
            }


            // compute new album index and make sure it's within the correct bounds
            int newSelectedAlbum = (_selectedAlbum + albumRelativeIndex + _photoAlbums.Count) % _photoAlbums.Count;
            // Adding Count before the modulo lets a step of -1 from index 0 wrap: with 3 albums,
            // (0 - 1 + 3) % 3 = 2.
            int newSelectedPhoto = _selectedPhoto;

            if (newSelectedAlbum != _selectedAlbum)
            {
                // album has changed, reset selected photo
                if (_photoAlbums[newSelectedAlbum].Pictures.Count > 0)
                {
                    newSelectedPhoto = 0;
                }
                else
                {
                    newSelectedPhoto = -1;
                }
            }
            else
            {
                // album selection is the same, figure out new photo selection index (preserve the relative photo selection index)
                int albumPhotosCount = _photoAlbums[_selectedAlbum].Pictures.Count;
                if (albumPhotosCount > 0)
                {
                    // Example: with 4 photos and photo 3 selected, +1 gives (3 + 1 + 4) % 4 = 0;
                    // from photo -1, a +1 step lands on 0.
                    newSelectedPhoto = (_selectedPhoto + photoRelativeIndex + albumPhotosCount) % albumPhotosCount;
                }
                else
                {
                    newSelectedPhoto = -1;
                }
            }

            // Example: in a single-photo album, stepping +1 gives (0 + 1 + 1) % 1 = 0, nothing
            // moves and no event is raised.
            if (newSelectedAlbum != _selectedAlbum || newSelectedPhoto != _selectedPhoto)
            {
                _selectedAlbum = newSelectedAlbum;
                _selectedPhoto = newSelectedPhoto;

                if (SelectionChanged != null)
                {
                    SelectionChanged(this, EventArgs.Empty);
                }
            }
        }

        public ObservableCollection<PhotoAlbum> PhotoAlbums
        {
            get
            {
                return _photoAlbums;
            }
            set
            {
                _photoAlbums = value;
                // The handler is attached so that later additions to this collection reset the
                // selection.
                _photoAlbums.CollectionChanged += this._photoAlbums_CollectionChanged;
                if (_photoAlbums.Count == 0)
                {
                    _selectedAlbum = _selectedPhoto = -1;
                }
                else
                {
                    _selectedAlbum = 0;
                    if (_photoAlbums[_selectedAlbum].Pictures.Count > 0)
                    {
                        _selectedPhoto = 0;
                    }
                    else
                    {
                        _selectedPhoto = -1;
                    }
                }

                // generate change events
                if (CollectionChanged != null)
                {
                    CollectionChanged(this, EventArgs.Empty);
                }
                if (SelectionChanged != null)
                {
                    SelectionChanged(this, EventArgs.Empty);
                }
            }
        }

        private void _photoAlbums_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only pure additions reset the selection. Removals, replacements, moves and resets
            // have OldItems set or NewItems null and leave both indices as they were.
            if (e.NewItems != null && e.NewItems.Count > 0 && e.OldItems == null)
            {
                // stuff got added
                if (_photoAlbums.Count == 0)
                {
                    _selectedAlbum = _selectedPhoto = -1;
                }
                else
                {
                    // Any addition, wherever it is inserted, returns the selection to the first
                    // album, since items inserted before the stored index would shift it.
                    _selectedAlbum = 0;
                    if (_photoAlbums[_selectedAlbum].Pictures.Count > 0)
                    {
                        _selectedPhoto = 0;
                    }
                    else
                    {
                        _selectedPhoto = -1;
                    }
                }
                if (this.SelectionChanged != null) this.SelectionChanged(this, EventArgs.Empty);
            }

            // always re-fire the collection changed event
            if (CollectionChanged != null)
            {
                // Listeners get plain EventArgs with no detail of what changed, so they have to
                // re-read PhotoAlbums.
                CollectionChanged(this, EventArgs.Empty);
            }
        }
    }
}
