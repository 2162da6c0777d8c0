// The host's phone: it starts the app's launcher activity and runs its lifecycle as Android does,
// prints the visible screen as text and takes typed touches (see Do). The launcher and the tests
// drive the app through this class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using AView = Android.Views.View;
using FormsView = Xamarin.Forms.View;

namespace AndroidHost
{
    public sealed class Phone : IDisposable
    {
        readonly Looper _looper;
        readonly HostDevice _device;
        readonly Activity _activity;
        readonly List<Target> _targets = new List<Target>();
        readonly List<Exception> _crashes = new List<Exception>();
        bool _paused;

        /// <summary>Starts the activity marked MainLauncher in the app assembly; dataDir holds the phone's storage.</summary>
        public Phone(Assembly app, string dataDir)
        {
            var activityType = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new ArgumentException("No activity with MainLauncher = true in " + app.GetName().Name);
            // Android loads every assembly of the app at start.
            LoadReferences(app, new HashSet<string>());
            _device = new HostDevice(dataDir, app);
            // On Android .NET's Personal folder is the app's private files folder; .NET on Linux
            // takes that folder from XDG_DOCUMENTS_DIR.
            System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", _device.FilesDir);
            SetEssentialsDeviceInfo();
            SetPermissionRequester();
            _looper = new Looper();
            _looper.UnhandledException = e =>
            {
                lock (_crashes)
                    _crashes.Add(e);
                Console.Error.WriteLine("crash: " + e);
            };
            _activity = _looper.Invoke(() =>
            {
                var activity = (Activity)Activator.CreateInstance(activityType);
                activity.PerformCreate(null);
                activity.PerformStart();
                activity.PerformResume();
                return activity;
            });
            Settle();
        }

        static void LoadReferences(Assembly assembly, HashSet<string> loaded)
        {
            foreach (var name in assembly.GetReferencedAssemblies())
            {
                if (loaded.Add(name.FullName))
                    LoadReferences(Assembly.Load(name), loaded);
            }
        }

        /// <summary>The app asked to finish (or the user quit).</summary>
        public bool Finished => _activity.IsFinishing;

        /// <summary>Errors that escaped the app's code on the main thread (a crash on Android).</summary>
        public IReadOnlyList<Exception> Crashes
        {
            get
            {
                lock (_crashes)
                    return _crashes.ToArray();
            }
        }

        void SetEssentialsDeviceInfo()
        {
            // Xamarin.Essentials' DeviceInfo reads the device's model and name from Android.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var info = assembly.GetType("Xamarin.Essentials.DeviceInfo");
                info?.GetProperty("Model")?.SetValue(null, _device.Model);
                info?.GetProperty("Name")?.SetValue(null, _device.Name);
            }
        }

        void SetPermissionRequester()
        {
            // Plugin.Permissions asks the device's permission prompt through its Requester.
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var cross = assembly.GetType("Plugin.Permissions.CrossPermissions");
                var requester = cross?.GetProperty("Requester");
                if (requester == null)
                    continue;
                var args = requester.PropertyType.GetGenericArguments();
                var ask = typeof(Phone).GetMethod(nameof(AskPermission), BindingFlags.Instance | BindingFlags.NonPublic)
                    .MakeGenericMethod(args[0], args[1].GetGenericArguments()[0]);
                requester.SetValue(cross.GetProperty("Current").GetValue(null), Delegate.CreateDelegate(requester.PropertyType, this, ask));
            }
        }

        System.Threading.Tasks.Task<TStatus> AskPermission<TPermission, TStatus>(TPermission permission) where TStatus : struct, Enum
        {
            var result = new System.Threading.Tasks.TaskCompletionSource<TStatus>();
            var name = "android.permission." + permission.ToString().ToUpperInvariant();
            _device.AskPermissions(new[] { name }, r => result.SetResult(Enum.Parse<TStatus>(r[0] == Android.Content.PM.Permission.Granted ? "Granted" : "Denied")));
            return result.Task;
        }

        /// <summary>Waits until the app has been quiet a moment (at most a few seconds).</summary>
        void Settle() => _looper.WaitIdle(250, 4000);

        public void Dispose()
        {
            _looper.Invoke(LibVLCSharp.Platforms.Android.VideoView.StopAll);
            _looper.Quit();
        }

        /// <summary>The visible screen as text; actionable items carry [n] numbers that Do accepts.</summary>
        public string Screen() => _looper.Invoke(() => Print());

        /// <summary>
        /// One typed touch or device action:
        /// tap T | long T [ms] | type T text | toggle T | pick T | answer T | drag T x1 y1 x2 y2 |
        /// back | rotate [portrait|landscape] | pause | resume | wait ms | quit.
        /// T is an item's [n] number or its text.
        /// </summary>
        public void Do(string command)
        {
            var parts = (command ?? "").Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;
            var verb = parts[0].ToLowerInvariant();
            var rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (verb)
            {
                case "tap":
                case "pick":
                case "answer":
                    _looper.Invoke(() => Tap(Find(rest)));
                    break;
                case "long":
                    LongPress(rest);
                    break;
                case "type":
                    _looper.Invoke(() => TypeInto(rest));
                    break;
                case "toggle":
                    _looper.Invoke(() => Toggle(Find(rest)));
                    break;
                case "drag":
                    Drag(rest);
                    break;
                case "back":
                    _looper.Invoke(Back);
                    break;
                case "rotate":
                    _looper.Invoke(() => Rotate(rest));
                    break;
                case "pause":
                    _looper.Invoke(() =>
                    {
                        if (_paused)
                            return;
                        _paused = true;
                        _activity.PerformPause();
                        _activity.PerformStop();
                    });
                    break;
                case "resume":
                    _looper.Invoke(() =>
                    {
                        if (!_paused)
                            return;
                        _paused = false;
                        _activity.PerformRestart();
                        _activity.PerformStart();
                        _activity.PerformResume();
                    });
                    break;
                case "wait":
                    Thread.Sleep(int.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    _looper.Invoke(() =>
                    {
                        if (!_paused)
                        {
                            _activity.PerformPause();
                            _activity.PerformStop();
                        }
                        _activity.Finish();
                    });
                    break;
                default:
                    throw new ArgumentException("Unknown command: " + verb);
            }
            Settle();
        }

        // ---- the screen ----

        sealed class Target
        {
            internal string Text;
            internal object Item;
            internal Action Tap;
            internal AView Native;
            internal bool InDialog;
        }

        string Print()
        {
            _targets.Clear();
            var platform = HostPlatform.Current;
            var sb = new StringBuilder();
            sb.AppendLine($"== {_device.PackageName}  {(_device.IsLandscape ? "landscape" : "portrait")} {_device.PixelWidth}x{_device.PixelHeight}{(_paused ? "  (paused)" : "")}");
            if (platform == null)
                return sb.ToString();
            var top = platform.Roots().LastOrDefault();
            if (top != null)
                PrintPage(top, sb);
            foreach (var dialog in platform.Dialogs.Take(1))
            {
                sb.AppendLine("-- dialog: " + dialog.Title + (string.IsNullOrEmpty(dialog.Message) ? "" : " / " + dialog.Message));
                var buttons = dialog.Buttons.Select(b => Ref(b.Label, () => platform.Answer(dialog, b.Answer), inDialog: true) + " " + b.Label);
                sb.AppendLine("   " + string.Join("  ", buttons));
            }
            if (platform.OpenedUris.Count > 0)
                sb.AppendLine("-- opened in the browser: " + platform.OpenedUris[platform.OpenedUris.Count - 1]);
            lock (_crashes)
            {
                if (_crashes.Count > 0)
                    sb.AppendLine("!! crash: " + _crashes[_crashes.Count - 1].GetType().Name + ": " + _crashes[_crashes.Count - 1].Message);
            }
            return sb.ToString();
        }

        string Ref(string text, Action tap, object item = null, AView native = null, bool inDialog = false)
        {
            _targets.Add(new Target { Text = text ?? "", Tap = tap, Item = item, Native = native, InDialog = inDialog });
            return "[" + _targets.Count + "]";
        }

        void PrintPage(Page page, StringBuilder sb)
        {
            var toolbar = new List<ToolbarItem>();
            while (true)
            {
                toolbar.AddRange(page.ToolbarItems);
                if (page is NavigationPage nav && nav.CurrentPage != null)
                {
                    var current = nav.CurrentPage;
                    if (NavigationPage.GetHasNavigationBar(current))
                        sb.AppendLine("title: " + (nav.Navigation.NavigationStack.Count > 1 ? "< " : "") + current.Title);
                    page = current;
                }
                else if (page is TabbedPage tabs)
                {
                    if (HostPlatform.Current.GetRenderer(tabs) is TabbedPageRenderer r && r.TabLayout.Visibility == ViewStates.Visible)
                    {
                        var items = new List<string>();
                        for (int i = 0; i < r.TabLayout.TabCount; i++)
                        {
                            var tab = r.TabLayout.GetTabAt(i);
                            int position = i;
                            items.Add(Ref(tab.Text, () => TapTab(tabs, r, position), tabs) + " " + (tab.IsSelected ? "*" : "") + tab.Text + (tab.Icon != null ? " (" + tab.Icon + ")" : ""));
                        }
                        sb.AppendLine("tabs: " + string.Join(" | ", items));
                    }
                    if (tabs.CurrentPage == null)
                        break;
                    page = tabs.CurrentPage;
                }
                else
                {
                    break;
                }
            }
            if (toolbar.Count > 0)
                sb.AppendLine("toolbar: " + string.Join("  ", toolbar.Select(t => Ref(t.Text, () => TapToolbar(t), t) + " " + (t.Text ?? (t.IconImageSource as FileImageSource)?.File) + (t.IsEnabled ? "" : " (disabled)"))));
            if (page is ContentPage content)
            {
                if (content.Content != null)
                    Walk(content.Content, sb, 0);
            }
            else
            {
                foreach (var child in ((IElementController)page).LogicalChildren)
                    Walk(child, sb, 0);
            }
        }

        static string Quote(string s) => "\"" + (s ?? "") + "\"";

        static string SourceName(ImageSource source)
        {
            switch (source)
            {
                case FileImageSource f:
                    return f.File;
                case UriImageSource u:
                    return u.Uri?.ToString();
                case null:
                    return "(none)";
                default:
                    return source.GetType().Name;
            }
        }

        static bool HasTap(Element e) => e is FormsView v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

        string _lastLabel;

        void Walk(Element element, StringBuilder sb, int depth)
        {
            if (element is VisualElement ve && !ve.IsVisible)
                return;
            var pad = new string(' ', depth * 2);
            var renderer = element is VisualElement rv ? HostPlatform.Current.GetRenderer(rv) : null;
            string tapRef = HasTap(element) || renderer?.View.HasTouchHandling == true ? Ref(TextOf(element) is string t && t.Length > 0 ? t : element.GetType().Name, () => TapElement((VisualElement)element), element) + " " : "";
            switch (element)
            {
                case NativeViewWrapper wrapper:
                    WalkNative(wrapper.NativeView, sb, depth);
                    return;
                case Label label:
                    _lastLabel = label.Text;
                    sb.AppendLine(pad + tapRef + "label " + Quote(label.FormattedText?.ToString() ?? label.Text));
                    return;
                case Button button:
                    sb.AppendLine(pad + Ref(button.Text, () => TapElement(button), button) + " button " + Quote(button.Text) + (button.IsEnabled ? "" : " (disabled)"));
                    return;
                case ImageButton imageButton:
                    sb.AppendLine(pad + Ref(SourceName(imageButton.Source), () => TapElement(imageButton), imageButton) + " image button " + SourceName(imageButton.Source));
                    return;
                case Entry entry:
                    // An entry without a placeholder goes by the label before it.
                    var name = string.IsNullOrEmpty(entry.Placeholder) ? _lastLabel : entry.Placeholder;
                    sb.AppendLine(pad + Ref(name, () => { }, entry) + " entry " + Quote(name) + ": " + Quote(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text));
                    return;
                case Editor editor:
                    sb.AppendLine(pad + Ref(editor.Placeholder, () => { }, editor) + " editor " + Quote(editor.Text));
                    return;
                case Switch toggle:
                    sb.AppendLine(pad + Ref("switch", () => TapElement(toggle), toggle) + " switch " + (toggle.IsToggled ? "on" : "off"));
                    return;
                case DatePicker date:
                    // Date and time pickers go by the label before them and take typed values.
                    sb.AppendLine(pad + Ref(_lastLabel, () => { }, date) + " date " + Quote(_lastLabel) + ": " + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + (date.IsEnabled ? "" : " (disabled)"));
                    return;
                case TimePicker time:
                    sb.AppendLine(pad + Ref(_lastLabel, () => { }, time) + " time " + Quote(_lastLabel) + ": " + time.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture) + (time.IsEnabled ? "" : " (disabled)"));
                    return;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        sb.AppendLine(pad + "busy");
                    return;
                case Image image:
                    sb.AppendLine(pad + tapRef + "image " + SourceName(image.Source));
                    return;
                case ListView list:
                    sb.AppendLine(pad + "list:");
                    WalkRows(list, sb, depth + 1);
                    return;
            }
            var source = element.GetType().GetProperty("Source")?.GetValue(element) as ImageSource;
            if (source != null)
            {
                sb.AppendLine(pad + tapRef + "image " + SourceName(source));
                return;
            }
            var children = ((IElementController)element).LogicalChildren;
            if (tapRef != "" || (renderer != null && children.Count == 0))
            {
                // A view that takes touches itself shows its size in pixels, the room a drag has.
                var size = renderer?.View.HasTouchHandling == true ? " " + renderer.View.Width + "x" + renderer.View.Height : "";
                sb.AppendLine(pad + tapRef + element.GetType().Name + size);
                depth++;
            }
            foreach (var child in children)
                Walk(child, sb, depth);
        }

        void WalkRows(ListView list, StringBuilder sb, int depth)
        {
            var pad = new string(' ', depth * 2);
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            int index = 0;
            foreach (var cell in cells)
            {
                int row = index++;
                string text;
                switch (cell)
                {
                    case TextCell t:
                        text = t.Text + (string.IsNullOrEmpty(t.Detail) ? "" : " | " + t.Detail);
                        break;
                    case SwitchCell s:
                        text = s.Text + " " + (s.On ? "on" : "off");
                        break;
                    case ViewCell v:
                        text = string.Join(" | ", Texts(v.View));
                        break;
                    default:
                        text = cell.GetType().Name;
                        break;
                }
                var ro = Ref(text, () => TapRow(list, row, cell), cell);
                sb.AppendLine(pad + ro + " row " + Quote(text));
                if (cell is ViewCell vc && vc.View != null)
                {
                    var inner = new StringBuilder();
                    Walk(vc.View, inner, depth + 1);
                    // Rows show their own controls (buttons, switches, ...), not their labels again.
                    foreach (var line in inner.ToString().Split('\n').Where(l => Regex.IsMatch(l, @"^\s*\[\d+\]")))
                        sb.AppendLine(line.TrimEnd('\r'));
                }
            }
        }

        static IEnumerable<string> Texts(Element element)
        {
            if (element == null || (element is VisualElement ve && !ve.IsVisible))
                yield break;
            if (element is Label l && !string.IsNullOrEmpty(l.Text))
                yield return l.Text;
            foreach (var child in ((IElementController)element).LogicalChildren)
            {
                foreach (var text in Texts(child))
                    yield return text;
            }
        }

        static string TextOf(Element element) => element is Label l ? l.Text : element is Image i ? SourceName(i.Source) : string.Join(" | ", Texts(element));

        void WalkNative(AView view, StringBuilder sb, int depth)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            var pad = new string(' ', depth * 2);
            switch (view)
            {
                case LibVLCSharp.Platforms.Android.VideoView video:
                    var player = video.MediaPlayer;
                    var state = player == null ? "no player" : player.State.ToString().ToLowerInvariant();
                    var tap = video.HasTouchHandling ? Ref("video " + video.Id, () => TapNative(video), null, video) + " " : "";
                    sb.AppendLine(pad + tap + "video #" + video.Id + " " + state + " " + video.Frames + " frames" + (video.Background != null ? " " + video.Background.Source : ""));
                    return;
                case Com.Wang.Avi.AVLoadingIndicatorView _:
                    sb.AppendLine(pad + "loading");
                    return;
                case ViewGroup group:
                    for (int i = 0; i < group.ChildCount; i++)
                        WalkNative(group.GetChildAt(i), sb, depth);
                    return;
                default:
                    if (view.HasTouchHandling)
                        sb.AppendLine(pad + Ref(view.GetType().Name, () => TapNative(view), null, view) + " " + view.GetType().Name);
                    return;
            }
        }

        // ---- touches ----

        Target Find(string what)
        {
            Print();
            if (int.TryParse(what, NumberStyles.Integer, CultureInfo.InvariantCulture, out var n))
            {
                if (n < 1 || n > _targets.Count)
                    throw new ArgumentException("No item [" + n + "] on the screen");
                return _targets[n - 1];
            }
            var found = _targets.LastOrDefault(t => string.Equals(t.Text, what, StringComparison.OrdinalIgnoreCase))
                ?? _targets.LastOrDefault(t => t.Text.IndexOf(what, StringComparison.OrdinalIgnoreCase) >= 0);
            return found ?? throw new ArgumentException("Nothing on the screen called \"" + what + "\"");
        }

        static bool Enabled(Element element)
        {
            for (var e = element; e != null; e = e.Parent)
            {
                if (e is VisualElement ve && !ve.IsEnabled)
                    return false;
            }
            return true;
        }

        void Tap(Target target)
        {
            if (HostPlatform.Current.Dialogs.Count > 0 && !target.InDialog)
                throw new InvalidOperationException("A dialog is open: answer it first");
            target.Tap();
        }

        void TapElement(VisualElement element)
        {
            if (!Enabled(element))
                return;
            var renderer = HostPlatform.Current.GetRenderer(element);
            if (renderer != null)
                TapNative(renderer.View);
            switch (element)
            {
                case Button button:
                    ((IButtonController)button).SendPressed();
                    ((IButtonController)button).SendReleased();
                    ((IButtonController)button).SendClicked();
                    break;
                case ImageButton imageButton:
                    ((IButtonController)imageButton).SendPressed();
                    ((IButtonController)imageButton).SendReleased();
                    ((IButtonController)imageButton).SendClicked();
                    break;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
            }
            if (element is FormsView view)
            {
                foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    gesture.SendTapped(view);
            }
        }

        static void TapNative(AView view)
        {
            view.DispatchTouchEvent(Touch(MotionEventActions.Down, view.Width / 2f, view.Height / 2f));
            view.DispatchTouchEvent(Touch(MotionEventActions.Up, view.Width / 2f, view.Height / 2f));
        }

        static MotionEvent Touch(MotionEventActions action, float x, float y) => new MotionEvent(action, new[] { x }, new[] { y });

        static void TapTab(TabbedPage tabs, TabbedPageRenderer renderer, int position)
        {
            if (Enabled(tabs))
                renderer.TabTapped(position);
        }

        static void TapToolbar(ToolbarItem item)
        {
            if (item.IsEnabled)
                ((IMenuItemController)item).Activate();
        }

        static void TapRow(ListView list, int row, Cell cell)
        {
            if (Enabled(list) && cell.IsEnabled)
                list.NotifyRowTapped(row, cell);
        }

        AView NativeOf(Target target)
        {
            if (target.Native != null)
                return target.Native;
            var renderer = target.Item is VisualElement ve ? HostPlatform.Current.GetRenderer(ve) : null;
            if (renderer == null)
                throw new ArgumentException("\"" + target.Text + "\" takes no long press or drag");
            return renderer.View;
        }

        void LongPress(string rest)
        {
            var parts = rest.Split(' ');
            int hold = 1000;
            if (parts.Length > 1 && int.TryParse(parts[parts.Length - 1], out var ms))
            {
                hold = ms;
                rest = string.Join(" ", parts.Take(parts.Length - 1));
            }
            AView view = null;
            _looper.Invoke(() =>
            {
                var target = Find(rest);
                if (HostPlatform.Current.Dialogs.Count > 0)
                    throw new InvalidOperationException("A dialog is open: answer it first");
                var element = target.Item as VisualElement;
                if (element != null && !Enabled(element))
                    return;
                view = target.Native ?? (element != null ? HostPlatform.Current.GetRenderer(element)?.View : null)
                    ?? throw new ArgumentException("\"" + target.Text + "\" takes no long press");
                view.DispatchTouchEvent(Touch(MotionEventActions.Down, view.Width / 2f, view.Height / 2f));
            });
            if (view == null)
                return;
            Thread.Sleep(hold);
            _looper.Invoke(() => view.DispatchTouchEvent(Touch(MotionEventActions.Up, view.Width / 2f, view.Height / 2f)));
        }

        void Drag(string rest)
        {
            var parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 5)
                throw new ArgumentException("drag T x1 y1 x2 y2");
            var p = parts.Skip(parts.Length - 4).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            var name = string.Join(" ", parts.Take(parts.Length - 4));
            AView view = _looper.Invoke(() => NativeOf(Find(name)));
            const int steps = 5;
            for (int i = 0; i <= steps + 1; i++)
            {
                var action = i == 0 ? MotionEventActions.Down : i == steps + 1 ? MotionEventActions.Up : MotionEventActions.Move;
                float f = Math.Min(i, steps) / (float)steps;
                var touch = Touch(action, p[0] + (p[2] - p[0]) * f, p[1] + (p[3] - p[1]) * f);
                _looper.Invoke(() => view.DispatchTouchEvent(touch));
                Thread.Sleep(30);
            }
        }

        void TypeInto(string rest)
        {
            // The target is the first word (a number) or the longest text on the screen that starts the rest.
            Print();
            Target target = null;
            string text = null;
            var space = rest.IndexOf(' ');
            var first = space < 0 ? rest : rest.Substring(0, space);
            if (int.TryParse(first, out _))
            {
                target = Find(first);
                text = space < 0 ? "" : rest.Substring(space + 1);
            }
            else
            {
                foreach (var t in _targets.Where(t => (t.Item is InputView || t.Item is DatePicker || t.Item is TimePicker) && t.Text.Length > 0).OrderByDescending(t => t.Text.Length))
                {
                    if (rest.StartsWith(t.Text + " ", StringComparison.OrdinalIgnoreCase) || rest.Equals(t.Text, StringComparison.OrdinalIgnoreCase))
                    {
                        target = t;
                        text = rest.Length > t.Text.Length ? rest.Substring(t.Text.Length + 1) : "";
                        break;
                    }
                }
            }
            if (!(target?.Item is InputView || target?.Item is DatePicker || target?.Item is TimePicker))
                throw new ArgumentException("No entry \"" + first + "\" on the screen");
            if (HostPlatform.Current.Dialogs.Count > 0)
                throw new InvalidOperationException("A dialog is open: answer it first");
            // Pickers take yyyy-MM-dd or HH:mm, as their dialogs would set them.
            if (target.Item is DatePicker date)
            {
                if (Enabled(date))
                    date.Date = DateTime.ParseExact(text, "yyyy-MM-dd", CultureInfo.InvariantCulture);
                return;
            }
            if (target.Item is TimePicker time)
            {
                if (Enabled(time))
                    time.Time = TimeSpan.ParseExact(text, @"h\:mm", CultureInfo.InvariantCulture);
                return;
            }
            var input = (InputView)target.Item;
            // The whole text is replaced in one assignment, unlike a real keyboard, which edits at
            // the cursor and keeps what the field already holds.
            if (Enabled(input) && !input.IsReadOnly)
                input.Text = text;
        }

        void Toggle(Target target)
        {
            if (HostPlatform.Current.Dialogs.Count > 0)
                throw new InvalidOperationException("A dialog is open: answer it first");
            switch (target.Item)
            {
                case Switch toggle when Enabled(toggle):
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case SwitchCell cell when cell.IsEnabled:
                    cell.On = !cell.On;
                    break;
                case Switch _:
                case SwitchCell _:
                    break;
                default:
                    throw new ArgumentException("\"" + target.Text + "\" is not a switch");
            }
        }

        void Back()
        {
            var platform = HostPlatform.Current;
            if (platform != null && platform.Dialogs.Count > 0)
            {
                var dialog = platform.Dialogs[0];
                if (dialog.OnBack != null)
                    platform.Answer(dialog, dialog.OnBack);
                return;
            }
            _activity.OnBackPressed();
        }

        void Rotate(string to)
        {
            bool landscape = to == "" ? !_device.IsLandscape : to.StartsWith("land", StringComparison.OrdinalIgnoreCase);
            if (landscape == _device.IsLandscape)
                return;
            _device.Rotation = landscape ? SurfaceOrientation.Rotation90 : SurfaceOrientation.Rotation0;
            var attribute = _activity.GetType().GetCustomAttribute<ActivityAttribute>();
            if (attribute != null && attribute.ConfigurationChanges.HasFlag(Android.Content.PM.ConfigChanges.Orientation))
                _activity.OnConfigurationChanged(_device.Configuration);
            else
                throw new NotSupportedException("The activity does not handle orientation changes itself; this host does not recreate activities.");
        }
    }
}
