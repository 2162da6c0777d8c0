/*
 * The live pages are held in static collections tied to the current LiveViewPage. A new container
 * for the same live page reuses the tiles already built, while its own shownPage and shownMode
 * start fresh. LiveInitialSuccess must run first, because ShowPage does nothing until the live
 * page has a LibVLC instance. SwitchLayout and ShowPage stop the streams of the page shown before.
 * ViewPageStream then starts the current page's streams through the controller, first stopping any
 * grid tile whose channel has changed.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LibVLCSharp.Forms.Shared;
using LibVLCSharp.Shared;
using ValteTo.Interfaces;
using ValteTo.Models;
using ValteTo.Views;
using Xamarin.Forms;
using static ValteTo.Constants.UIConstant;

namespace ValteTo.CustomControl
{
    // The grid of live tiles that LiveViewPage shows: it has the platform controller build each
    // page of tiles once, in page order, shows the current one and starts or stops its streams.
    public class CustomViewContainer : ContentView
    {
        /// <summary>
        /// A grid page holds tiles page*6 to page*6+5. A single-view channel index idx belongs to
        /// grid page idx/6; for example, 13 belongs to page 2.
        /// </summary>
        private const int TilesPerPage = 6;
        private readonly CustomViewType viewType;
        // The controller keeps every tile it built for its live page, so the pages outlive a
        // re-created container.
        private static LiveViewPage pagesOwner;
        /// <summary>
        /// One entry per built page, and an entry's index is its page number, because pages are
        /// only ever appended in order.
        /// </summary>
        private static ObservableCollection<ChannelViewTemplateItem> multiPages;
        private static ObservableCollection<ChannelViewTemplateItem> singlePages;
        // The channel each grid tile was last given, so a tile whose channel has gone or changed stops.
        private static Dictionary<int, ChannelInfo> tileChannels = new Dictionary<int, ChannelInfo>();
        /// <summary>
        /// The single-view page shown last; it is set only in single mode.
        /// </summary>
        private int pressViewIdx;
        private bool liveStreamFirstTime;
        /// <summary>
        /// Stays -1 until the first page is shown, and stopAllStream does nothing while it is -1.
        /// </summary>
        private int shownPage = -1;
        private SplitMode shownMode = SplitMode.Multi;

        public StackLayout tapAndLongPressSelectionStack;
        public bool singleViewEnterBookmarkPage { get; set; }

        public CustomViewContainer(CustomViewType type)
        {
            viewType = type;
        }

        private LiveViewPage Live
        {
            get { return ((App)Application.Current).LiveViewInstanse; }
        }

        public void LiveInitialSuccess()
        {
            LiveViewPage live = Live;
            // A different live page drops the pages and tile channels built for the old one. The
            // player lists are created only together with LibVLC.
            if (pagesOwner != live)
            {
                pagesOwner = live;
                multiPages = new ObservableCollection<ChannelViewTemplateItem>();
                singlePages = new ObservableCollection<ChannelViewTemplateItem>();
                tileChannels.Clear();
            }
            if (live._libvlc == null)
            {
                live._libvlc = new LibVLC("--snapshot-format=jpg");
                live.Multiple_VLCMediaPlayerList = new ObservableCollection<MediaPlayer>();
                live.Single_VLCMediaPlayerList = new ObservableCollection<MediaPlayer>();
            }
            IDisplayInformation display = DependencyService.Get<IDisplayInformation>();
            // Tiles get the full screen width and five sixths of its height; for example,
            // 1080x1920 gives 1080x1600.
            live.PageController.SetDimension(display.GetScreenWidthPixels(), display.GetScreenHeightPixels() * 5 / 6);
            ShowPage(live.CurSplitMode, live.CurrentPageIndex);
        }

        public void cleanFlages()
        {
            liveStreamFirstTime = false;
            Live.DeleteViewFromLiveLayout(tapAndLongPressSelectionStack);
        }

        public int GetPressViewIdx()
        {
            return pressViewIdx;
        }

        public void switchToPortraitSingleLayout(int idx, bool connect)
        {
            SwitchLayout(SplitMode.Single, idx, connect);
        }

        public void switchToLandscapeSingleLayout(int idx, bool connect)
        {
            SwitchLayout(SplitMode.Single, idx, connect);
        }

        // Lays the grid out for the orientation; its streams are the callers' to stop or start.
        public void switchToPortraitMultiLayout(bool connect)
        {
            // Coming from single view, the grid page is the one that holds the channel shown; for
            // example, channel 8 gives page 1.
            if (Live.CurSplitMode == SplitMode.Single)
                SwitchLayout(SplitMode.Multi, Live.CurrentPageIndex / TilesPerPage, false);
            else
                ShowPage(SplitMode.Multi, Live.CurrentPageIndex);
        }

        public void switchToLandscapeMultiLayout(bool connect)
        {
            switchToPortraitMultiLayout(connect);
        }

        private void SwitchLayout(SplitMode mode, int page, bool connect)
        {
            // The old page must be stopped before ShowPage overwrites shownPage and shownMode,
            // which stopAllStream reads. This also covers a mode change, which ShowPage leaves
            // alone.
            stopAllStream();
            Live.SetSplit(mode);
            Live.CurrentPageIndex = page;
            // With connect, ViewPageStream shows the page and starts its streams; without it, the
            // page is only shown.
            if (connect)
                ViewPageStream();
            else
                ShowPage(mode, page);
        }

        public void ViewPageStream()
        {
            LiveViewPage live = Live;
            ShowPage(live.CurSplitMode, live.CurrentPageIndex);
            if (live.CurSplitMode == SplitMode.Single)
            {
                live.PageController.LiveLSVPageStream();
                return;
            }
            // These are the tiles of the current page; for example, page 1 covers tiles 6 to 11.
            for (int idx = live.CurrentPageIndex * TilesPerPage; idx < (live.CurrentPageIndex + 1) * TilesPerPage; idx++)
            {
                ChannelInfo channel = live.PageController.GetChannelInfo(idx);
                // A tile seen before with a different channel (by !=) is stopped before the page's
                // streams start. A tile seen for the first time stops nothing.
                if (tileChannels.TryGetValue(idx, out ChannelInfo played) && played != channel)
                    live.PageController.StopTileStream(idx);
                tileChannels[idx] = channel;
            }
            live.PageController.LivePageStream();
        }

        // Stops the streams of the page shown before, builds the pages up to this one and shows it.
        private void ShowPage(SplitMode mode, int page)
        {
            LiveViewPage live = Live;
            // Until LiveInitialSuccess creates LibVLC, nothing is built or shown.
            if (live?._libvlc == null)
                return;
            // Whoever changes the view mode stops the streams of the old one.
            if (shownMode == mode && shownPage >= 0 && shownPage != page)
                stopAllStream();
            ObservableCollection<ChannelViewTemplateItem> pages = mode == SplitMode.Single ? singlePages : multiPages;
            live.CarouselItemList = pages;
            // Builds every missing page up to the one asked for, in page order. Asking for grid
            // page 2 with none built builds pages 0, 1 and 2 and adds 18 empty player slots. This
            // keeps the player lists at six slots per grid page, or one per single-view page.
            while (pages.Count <= page)
            {
                int number = pages.Count;
                pages.Add(new ChannelViewTemplateItem());
                if (mode == SplitMode.Single)
                {
                    live.Single_VLCMediaPlayerList.Add(null);
                    live.PageController.SingleViewChannelViewInit(number);
                }
                else
                {
                    for (int i = 0; i < TilesPerPage; i++)
                        live.Multiple_VLCMediaPlayerList.Add(null);
                    live.PageController.MultiViewChannelCollectionInit(number);
                }
            }
            if (mode == SplitMode.Single)
                pressViewIdx = page;
            shownPage = page;
            shownMode = mode;
            // Shows the page's view as a View; the content is null if PageView is not a View.
            Content = pages[page].PageView as View;
        }

        public void switchAudioMute(bool mute)
        {
            MediaPlayer player = CurrentSinglePlayer();
            if (player != null)
                player.Mute = mute;
        }

        public void stopAllStream()
        {
            // Nothing has been shown yet, so there is nothing to stop.
            if (shownPage < 0)
                return;
            if (shownMode == SplitMode.Single)
                Live.PageController.StopSVStream(shownPage, true);
            else
                Live.PageController.StopMultiPageStream(shownPage, true);
        }

        public void setLiveStreamFirstTimeFlag(bool flag)
        {
            liveStreamFirstTime = flag;
        }

        public VideoView GetCurrentView()
        {
            MediaPlayer player = CurrentSinglePlayer();
            // Wraps the single-view player in a new VideoView on each call. It returns null
            // outside single view or while the slot is still empty.
            return player == null ? null : new VideoView { MediaPlayer = player };
        }

        private MediaPlayer CurrentSinglePlayer()
        {
            LiveViewPage live = Live;
            // Player slots are added as null when their pages are built, so the player returned
            // here may also be null.
            if (live.CurSplitMode != SplitMode.Single || live.Single_VLCMediaPlayerList == null || live.CurrentPageIndex >= live.Single_VLCMediaPlayerList.Count)
                return null;
            return live.Single_VLCMediaPlayerList[live.CurrentPageIndex];
        }
    }
}
