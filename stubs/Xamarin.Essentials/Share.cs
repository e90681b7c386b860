// Stand-in for Xamarin.Essentials' Share: the share sheet copies the file into the folder named by
// GARTENEX_SHARE_DIR (default: "shared" beside the app's data) and prints the copy's path.
using System;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public class ShareFile
    {
        public ShareFile(string fullPath, string contentType)
        {
            FullPath = fullPath;
            ContentType = contentType;
        }

        public string FullPath { get; }

        public string ContentType { get; }
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareFileRequest request)
        {
            try
            {
                if (!ExperimentalFeatures.IsEnabled(ExperimentalFeatures.ShareFileRequest))
                {
                    throw new FeatureNotEnabledException("ShareFileRequest_Experimental must be enabled with ExperimentalFeatures.Enable.");
                }
                string folder = Environment.GetEnvironmentVariable("GARTENEX_SHARE_DIR");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "shared");
                }
                // Unlike Essentials, no share sheet appears and nobody picks a target; the folder
                // is created when missing and a same-named file in it is replaced.
                Directory.CreateDirectory(folder);
                string target = Path.Combine(folder, Path.GetFileName(request.File.FullPath));
                System.IO.File.Copy(request.File.FullPath, target, true);
                Console.WriteLine("Shared: " + target);
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }
    }
}
