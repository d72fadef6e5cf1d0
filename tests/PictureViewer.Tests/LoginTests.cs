/*
 * Checks login through the example program's Compose. A non-empty user name must change the
 * catalog and fill the provider's data with albums, and the first photo must become selected. An
 * empty user name must be refused and leave the data empty.
 */
using System;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;
using Xunit;

namespace Microsoft.Samples.PictureViewer
{
    public class LoginTests
    {
        [Fact]
        public void StubLoginLoadsTheAlbumPackageAndAnEmptyUserNameIsRefused()
        {
            // joined by the example program's own startup
            AggregateCatalog catalog = new AggregateCatalog();
            IPhotoService photoService;
            IAuthenticatedDataProvider<PhotoAlbum> provider = Program.Compose(catalog, out photoService);
            ManualResetEvent packageAdded = new ManualResetEvent(false);
            // The handler is attached after Compose, so only a catalog change caused by the login
            // sets the event.
            catalog.Changed += delegate { packageAdded.Set(); };

            Assert.True(provider.Authenticate("alice", String.Empty));
            Assert.True(packageAdded.WaitOne(TimeSpan.FromSeconds(10)));
            // These are the photo counts of the three albums the provider is expected to hold, in
            // order.
            Assert.Equal(new[] { 3, 2, 0 }, provider.Data.Select(album => album.Pictures.Count));
            Assert.Same(provider.Data[0], photoService.SelectedAlbum);
            Assert.Same(provider.Data[0].Pictures[0], photoService.SelectedPhoto);

            // The second login reuses the same provider and expects a refusal to clear the data
            // left by the first one.
            Assert.False(provider.Authenticate(String.Empty, String.Empty));
            Assert.Empty(provider.Data);
        }
    }
}
