/*
 * Acts as a MEF-exported photo album provider tagged with the account type Stub. Any non-empty
 * username counts as authenticated and the password is never checked. On success it clears Data
 * and asks the imported PackageLoader to download a package by relative URI. An empty or null
 * username clears Data and reports failure. Data is an ImportMany target with recomposition
 * allowed, so albums exported by later-added parts can land in it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;

namespace Microsoft.Samples.PictureViewer
{
    [Export(typeof(IAuthenticatedDataProvider<PhotoAlbum>))]
    [ExportMetadata("AccountType", _accountType)]
    public class PhotoAlbumsProviderStub : IAuthenticatedDataProvider<PhotoAlbum>
    {
        // MEF metadata
        private const string _accountType = "Stub";

        public PhotoAlbumsProviderStub()
        {
            Data = new ObservableCollection<PhotoAlbum>();
        }

        private bool _isAuthenticated = false;

        public bool  Authenticate(string username, string password)
        {
            if (!String.IsNullOrEmpty(username))
            {
                _isAuthenticated = true;
                CreateStubData();
                
            }
            else
            {
                _isAuthenticated = false;
                Data.Clear();
            }


            return _isAuthenticated;
        }

        [ImportMany(AllowRecomposition = true)]
        public ObservableCollection<PhotoAlbum> Data { get; set; }

        [Import]
        public PackageLoader  PackageLoader { get; set; }
        
        private void CreateStubData()
        {
            // Clearing first means albums from an earlier successful call are not kept beside
            // whatever the package brings in.
            Data.Clear();

            PackageLoader.DownloadAndAddPackageAsync(new Uri("AlbumPackages.xap", UriKind.Relative));
        }

    }
}
