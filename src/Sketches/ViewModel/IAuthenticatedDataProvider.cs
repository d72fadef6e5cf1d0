/*
 * Contract for logging in and exposing an observable collection of T items.
 */
using System.Collections.ObjectModel;

namespace Microsoft.Samples.PictureViewer
{
    public interface IAuthenticatedDataProvider<T>
    {
        bool Authenticate(string username, string password);

        ObservableCollection<T> Data
        { get; set; }
    }
}
