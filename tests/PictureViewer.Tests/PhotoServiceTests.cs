/*
 * Tests PhotoService navigation over a fixed pair of albums: the first album has three photos and
 * the second has none. The checks cover wrapping of photo and album steps and how setting the
 * selection links photo and album. They also check when SelectionChanged fires and what stepping
 * does with no albums. Each test starts from a fresh instance whose selection begins at the first
 * photo of the first album.
 */
using System;
using System.Collections.ObjectModel;
using Xunit;

namespace Microsoft.Samples.PictureViewer
{
    public class PhotoServiceTests
    {
        private ObservableCollection<PhotoAlbum> _albums = new ObservableCollection<PhotoAlbum>
        {
            new PhotoAlbum { Pictures = { new Photo(), new Photo(), new Photo() } },
            new PhotoAlbum(),
        };

        private PhotoService _photoService = new PhotoService();

        public PhotoServiceTests()
        {
            // Every test relies on this assignment leaving the first photo of the first album
            // selected.
            _photoService.PhotoAlbums = _albums;
        }

        [Fact]
        public void NextAndPreviousPhotoWrapWithinTheAlbum()
        {
            // From the first photo, previous wraps to the last: index 0 steps back to index 2 of
            // 3.
            _photoService.SelectPreviousPhoto();
            Assert.Same(_albums[0].Pictures[2], _photoService.SelectedPhoto);

            _photoService.SelectNextPhoto();
            Assert.Same(_albums[0].Pictures[0], _photoService.SelectedPhoto);
        }

        [Fact]
        public void NextAndPreviousAlbumWrapAndResetThePhoto()
        {
            _photoService.SelectNextPhoto();
            // The step back from album 0 wraps to album 1, which is empty, so no photo can be
            // selected.
            _photoService.SelectPreviousAlbum();
            Assert.Same(_albums[1], _photoService.SelectedAlbum);
            Assert.Null(_photoService.SelectedPhoto);

            // The step forward wraps back to album 0 and selects its first photo, not the one
            // chosen before leaving it.
            _photoService.SelectNextAlbum();
            Assert.Same(_albums[0], _photoService.SelectedAlbum);
            Assert.Same(_albums[0].Pictures[0], _photoService.SelectedPhoto);
        }

        [Fact]
        public void SettingThePhotoSelectsItsAlbumAndOnlyAChangeRaisesSelectionChanged()
        {
            int selectionChanges = 0;
            _photoService.SelectionChanged += delegate { selectionChanges++; };
            // Gives the empty album a photo so that a photo in it can be selected.
            _albums[1].Pictures.Add(new Photo());

            // The first set changes both photo and album. Repeating it, and then setting the album
            // already selected, must not fire again, hence exactly one change.
            _photoService.SelectedPhoto = _albums[1].Pictures[0];
            _photoService.SelectedPhoto = _albums[1].Pictures[0];
            _photoService.SelectedAlbum = _albums[1];

            Assert.Same(_albums[1], _photoService.SelectedAlbum);
            Assert.Equal(1, selectionChanges);
        }

        [Fact]
        public void SteppingWithNoAlbumsThrows()
        {
            // An empty album list leaves nothing to step to, so stepping is expected to throw.
            _photoService.PhotoAlbums = new ObservableCollection<PhotoAlbum>();

            Assert.Throws<InvalidOperationException>(() => _photoService.SelectNextAlbum());
        }
    }
}
