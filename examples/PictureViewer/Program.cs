/*
 * Runs the picture viewer from the command line: the first argument is the user name, and each
 * further argument moves the selection. Main builds the container through Compose and logs in with
 * an empty password. It then waits for the catalog to change and prints each album's photo count.
 * After that it prints the selection once at the start and again after every step. Compose is also
 * called by the login test, so both start from the same composition.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;

namespace Microsoft.Samples.PictureViewer
{
    // Stands in for the Silverlight host and the app's startup, login dialog and control buttons:
    // builds the MEF container, logs a user in with the "Stub" account and steps through the photos.
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without a user name there is nobody to log in as, so this exits with code 2.
            if (args.Length == 0)
            {
                return Usage();
            }

            AggregateCatalog catalog = new AggregateCatalog();
            IPhotoService photoService;
            IAuthenticatedDataProvider<PhotoAlbum> provider = Compose(catalog, out photoService);

            // The handler is attached only after Compose, so the catalog adds Compose makes do not
            // set the event; a change during or after login does.
            ManualResetEvent packageAdded = new ManualResetEvent(false);
            catalog.Changed += delegate { packageAdded.Set(); };
            if (!provider.Authenticate(args[0], String.Empty))
            {
                Console.WriteLine("Login refused for user name '{0}'.", args[0]);
                return 1;
            }

            // The wait result is ignored: after five seconds with no catalog change, whatever
            // albums exist so far are printed.
            packageAdded.WaitOne(TimeSpan.FromSeconds(5));
            for (int album = 0; album < photoService.PhotoAlbums.Count; album++)
            {
                Console.WriteLine("album {0}: {1} photos", album + 1, photoService.PhotoAlbums[album].Pictures.Count);
            }
            PrintSelection(photoService);

            foreach (string step in args.Skip(1))
            {
                switch (step)
                {
                    case "next":
                        photoService.SelectNextPhoto();
                        break;
                    case "previous":
                        photoService.SelectPreviousPhoto();
                        break;
                    case "next-album":
                        photoService.SelectNextAlbum();
                        break;
                    case "previous-album":
                        photoService.SelectPreviousAlbum();
                        break;
                    default:
                        // An unknown step ends with exit code 2, after any earlier steps have
                        // already run and been printed.
                        return Usage();
                }
                PrintSelection(photoService);
            }

            return 0;
        }

        // The app's startup: a container over the ViewModel and Samples assemblies, added to the given catalog, with the
        // PackageLoader part over that catalog; the photo service shows the albums of the "Stub" account.
        public static IAuthenticatedDataProvider<PhotoAlbum> Compose(AggregateCatalog catalog, out IPhotoService photoService)
        {
            catalog.Catalogs.Add(new AssemblyCatalog(typeof(PhotoService).Assembly));
            catalog.Catalogs.Add(new AssemblyCatalog(typeof(PhotoAlbumsProviderStub).Assembly));
            CompositionContainer container = new CompositionContainer(catalog);
            // PackageLoader gets the same catalog this container is built on, so assemblies it
            // adds later become visible to this container.
            container.ComposeExportedValue(new PackageLoader(catalog));

            photoService = container.GetExportedValue<IPhotoService>();
            // Single throws unless exactly one provider export has the AccountType "Stub".
            IAuthenticatedDataProvider<PhotoAlbum> provider = container
                .GetExports<IAuthenticatedDataProvider<PhotoAlbum>, IPhotoAlbumMetadata>()
                .Single(export => export.Metadata.AccountType == "Stub").Value;
            photoService.PhotoAlbums = provider.Data;
            return provider;
        }

        private static void PrintSelection(IPhotoService photoService)
        {
            PhotoAlbum album = photoService.SelectedAlbum;
            // IndexOf is zero-based and returns -1 when the item is absent, so +1 gives the
            // 1-based position, or 0 when not found; for example, the third photo prints as "photo
            // 3".
            Console.Write("album {0} of {1}, ", photoService.PhotoAlbums.IndexOf(album) + 1, photoService.PhotoAlbums.Count);
            if (photoService.SelectedPhoto == null)
            {
                Console.WriteLine("no photo");
            }
            else
            {
                Console.WriteLine("photo {0} of {1}", album.Pictures.IndexOf(photoService.SelectedPhoto) + 1, album.Pictures.Count);
            }
        }

        private static int Usage()
        {
            Console.WriteLine("usage: PictureViewer.exe <user name> [next | previous | next-album | previous-album]...");
            return 2;
        }
    }
}
