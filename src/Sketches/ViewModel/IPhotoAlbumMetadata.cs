/*
 * Acts as a MEF metadata view that exposes the account type string an export is tagged with.
 */
using System.ComponentModel.Composition;

namespace Microsoft.Samples.PictureViewer
{
    public interface IPhotoAlbumMetadata
    {
        // MEF metadata
        string AccountType
        { get; }
    }
}
