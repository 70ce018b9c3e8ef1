// Stand-in for the app's file picker, a device part that is not here: it hands the chosen file on as
// it stands (no upload service is involved) and keeps its name for Helpers.MediaFileName.
using System.Threading.Tasks;

namespace GaldaLia.Requests
{
    internal partial class Methods
    {
        internal static class FilePickerAsync
        {
            internal static Task<(string, string)> UploadFile_Videos_Api(string filePath)
            {
                Helpers.MediaFileName.Name = System.IO.Path.GetFileName(filePath);
                return Task.FromResult(("Success", filePath));
            }
        }
    }
}
