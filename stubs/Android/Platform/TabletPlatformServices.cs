// Stand-in for the Android platform's IPlatformServices: the main (UI) thread, its timers and
// animation ticker, named font sizes, size estimates for measuring native views, hashes, the
// app's storage and quitting. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Tablet;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal class TabletPlatformServices : IPlatformServices
    {
        static readonly HashSet<Timer> timers = new HashSet<Timer>();

        public bool IsInvokeRequired => !UiThread.IsCurrent;

        public string RuntimePlatform => Device.Android;

        /// <summary>
        /// Always Light in this stub, unlike Android, which reports Dark when the device's night
        /// mode is on.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action)
        {
            UiThread.Post(action);
        }

        // The callback runs on the main thread after each interval, again while it returns true.
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => UiThread.Post(() =>
            {
                bool again = false;
                try
                {
                    again = callback();
                }
                finally
                {
                    if (again)
                    {
                        timer.Change(interval, Timeout.InfiniteTimeSpan);
                    }
                    else
                    {
                        lock (timers)
                        {
                            timers.Remove(timer);
                        }
                        timer.Dispose();
                    }
                }
            }));
            lock (timers)
            {
                timers.Add(timer);
            }
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        public Ticker CreateTicker()
        {
            return new TabletTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        // Android's sizes in scaled pixels (1 : 1 at a scaling factor of 1).
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Title:
                    return 24;
                default:
                    return 14;
            }
        }

        public Color GetNamedColor(string name)
        {
            // Every name gives Color.Default in this stub; Android's platform services map the
            // known platform colour names to system colours.
            return Color.Default;
        }

        // A native view's size: text views by their text (0.6 of the font size a character, 1.2 a
        // line, wrapped at the width given), other views 40 x 40.
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            // Android measures the native view that its renderer built; this stub only estimates
            // from the element's text, so sizes and line breaks can differ from a device.
            string text = TextOf(view);
            if (text == null)
            {
                Size box = new Size(Math.Min(40, widthConstraint), Math.Min(40, heightConstraint));
                return new SizeRequest(box, box);
            }
            double fontSize = view is IFontElement font && font.FontSize > 0 ? font.FontSize : 14;
            double charWidth = fontSize * 0.6;
            double lineHeight = fontSize * 1.2;
            double width = 0;
            int lines = 0;
            foreach (string line in text.Split('\n'))
            {
                double lineWidth = line.Length * charWidth;
                int count = 1;
                if (lineWidth > widthConstraint && widthConstraint > 0 && !(view is Button))
                {
                    count = (int)Math.Ceiling(lineWidth / widthConstraint);
                    lineWidth = widthConstraint;
                }
                width = Math.Max(width, lineWidth);
                lines += count;
            }
            Thickness padding = view is Button button ? button.Padding : default(Thickness);
            Size size = new Size(width + padding.HorizontalThickness, lines * lineHeight + padding.VerticalThickness);
            return new SizeRequest(size, size);
        }

        static string TextOf(VisualElement view)
        {
            switch (view)
            {
                case Label label:
                    return label.Text ?? label.FormattedText?.ToString() ?? "";
                case Button button:
                    return button.Text ?? "";
                case Entry entry:
                    return string.IsNullOrEmpty(entry.Text) ? entry.Placeholder ?? "" : entry.Text;
                case Editor editor:
                    return string.IsNullOrEmpty(editor.Text) ? editor.Placeholder ?? "" : editor.Text;
                case Picker picker:
                    return picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : picker.Title ?? "";
                default:
                    return null;
            }
        }

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            using (var client = new HttpClient())
            {
                HttpResponseMessage response = await client.GetAsync(uri, cancellationToken);
                response.EnsureSuccessStatusCode();
                var stream = new MemoryStream();
                await response.Content.CopyToAsync(stream, cancellationToken);
                stream.Position = 0;
                return stream;
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new AppStorage();
        }

        // The stand-in tablet has no app that opens links, as a device without a browser.
        public void OpenUriAction(Uri uri)
        {
            throw new InvalidOperationException("No activity found to open " + uri);
        }

        public void QuitApplication()
        {
            Console.Out.Flush();
            Console.Error.Flush();
            Environment.Exit(0);
        }

        // Animation frames: about 60 a second on the main thread while animations run.
        class TabletTicker : Ticker
        {
            Timer timer;
            int pending;

            protected override void EnableTimer()
            {
                // Ticks come from a 16 ms thread-pool timer in this stub, not from the display's
                // frames as with Android's animator-driven ticker; pending drops a tick while the
                // last one still waits on the main thread.
                timer = new Timer(_ =>
                {
                    if (Interlocked.Exchange(ref pending, 1) == 0)
                    {
                        UiThread.Post(() =>
                        {
                            pending = 0;
                            SendSignals();
                        });
                    }
                }, null, 0, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }

        // The app's private files: a folder in the user's local application data.
        class AppStorage : IIsolatedStorageFile
        {
            static readonly string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IsolatedStorage");

            static string Full(string path)
            {
                return Path.Combine(root, path);
            }

            public Task CreateDirectoryAsync(string path)
            {
                Directory.CreateDirectory(Full(path));
                return Task.CompletedTask;
            }

            public Task<bool> GetDirectoryExistsAsync(string path)
            {
                return Task.FromResult(Directory.Exists(Full(path)));
            }

            public Task<bool> GetFileExistsAsync(string path)
            {
                return Task.FromResult(File.Exists(Full(path)));
            }

            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
            {
                return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
            }

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
            {
                return OpenFileAsync(path, mode, access, FileShare.Read);
            }

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Full(path)));
                return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
            }
        }
    }
}
