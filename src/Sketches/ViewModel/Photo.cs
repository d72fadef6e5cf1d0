/*
 * Empty photo type; instances are told apart only by reference.
 */
namespace Microsoft.Samples.PictureViewer
{
    public class Photo
    {
    }
}
