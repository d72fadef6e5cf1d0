using System;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Reflection;

namespace Microsoft.Samples.PictureViewer
{
    // The host adds this part to the container; it downloads a package (.xap) and adds a catalog of each
    // assembly in it to the catalog that the container was built on, so that MEF recomposes the imports.
    public class PackageLoader
    {
        private AggregateCatalog _catalog;

        public PackageLoader(AggregateCatalog catalog)
        {
            _catalog = catalog;
        }

        /// <summary>
        /// Returns once the download starts. Assemblies are added later, in the completion handler,
        /// and a failed download reports nothing.
        /// </summary>
        public void DownloadAndAddPackageAsync(Uri packageUri)
        {
            // a relative Uri resolves against where the application came from
            Uri absoluteUri = (packageUri.IsAbsoluteUri ? packageUri : new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, packageUri.OriginalString)));

            WebClient webClient = new WebClient();
            webClient.DownloadDataCompleted += this.webClient_DownloadDataCompleted;
            webClient.DownloadDataAsync(absoluteUri);
        }

        private void webClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            // A failed or cancelled download adds nothing; reading e.Result in that case would
            // throw.
            if (e.Error != null || e.Cancelled)
            {
                return;
            }

            using (ZipArchive package = new ZipArchive(new MemoryStream(e.Result)))
            {
                foreach (ZipArchiveEntry entry in package.Entries)
                {
                    // Only entries whose name ends in .dll, in any case, are loaded; every other
                    // entry is skipped.
                    if (entry.Name.EndsWith(".dll", StringComparison.OrdinalIgnoreCase))
                    {
                        // The entry is copied into memory because Assembly.Load takes a byte
                        // array.
                        MemoryStream assemblyBytes = new MemoryStream();
                        using (Stream entryStream = entry.Open())
                        {
                            entryStream.CopyTo(assemblyBytes);
                        }

                        // Each Add raises the catalog's Changed event and recomposes the
                        // container, which is the event the program and the tests wait for.
                        _catalog.Catalogs.Add(new AssemblyCatalog(Assembly.Load(assemblyBytes.ToArray())));
                    }
                }
            }
        }
    }
}
