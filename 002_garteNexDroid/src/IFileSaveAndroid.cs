/*
 * Exports a file by opening the system share sheet for the given path, titled as a database
 * export, with any MIME type allowed.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace garteNex.Droid
{
    public class IFileSaveAndroid : Interfaces.IFileSave
    {
       public async void OpenDialog(string filepath,string name)
        {
            await Share.RequestAsync(new ShareFileRequest()
            {
                Title = "Export database",
                File = new ShareFile(filepath, "*/*")
            });
        }
    }
}
