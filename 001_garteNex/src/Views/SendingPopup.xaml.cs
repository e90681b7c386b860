/*
 * Shows a popup that sends each board group's configuration, then two RDM packets carrying the
 * per-group modes and the highest group number, and closes once replies are confirmed or retries
 * run out. The constructor starts sending at once. SendConfig adds one on/off view per group and
 * then hands off to CheckReceived. CheckReceived polls the shared ArtNetManager reply list every
 * ten seconds and resends unconfirmed packets. Back button and background taps are ignored, so the
 * popup stays open until CheckReceived pops it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using garteNex.Managers;
using garteNex.ViewModels;
using garteNex.SendingViews;
using garteNex.SendingViewModels;
using garteNex.Models;
using Rg.Plugins.Popup.Services;

namespace garteNex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SendingPopup : PopupPage
    {
        Driver driver;
        ArtNetManager artnetManager;
        List<WhiteBoardConglomerate> boardConglomerates;
        /// <summary>
        /// Counts finished retry rounds and is compared against 2 to stop retrying.
        /// </summary>
        int count = 0;
        public SendingPopup(List<WhiteBoardConglomerate> boardConglomerates, Driver driverInfo)
        {
            InitializeComponent();
            driver = driverInfo;
            artnetManager = ArtNetManager.GetInstance();
            this.boardConglomerates = boardConglomerates;
            SendConfig();
        }

        async void SendConfig()
        {
            byte maxGroups = 1;
            foreach(var item in boardConglomerates)
            {
                item.PrepareRDM();
                OnOffView content = new OnOffView();
                OnOffViewModel viewModel = content.BindingContext as OnOffViewModel;
                viewModel.groupNumber = item.groupNo;
                // maxGroups starts at 1, so the group-count packet carries at least 1 even for an
                // empty list.
                if (maxGroups < item.groupNo)
                    maxGroups = (byte)item.groupNo;
                viewModel.mode = item.groupMode.ToString();
                SendingContent.Children.AddVertical(content);
                artnetManager.SendConfig(item);
            }

            // Each groupNo must be 1 to 4; for example, group 3's TaskMode lands in modes[2], and
            // unused slots stay 0.
            byte[] modes = new byte[4];
            for(int k = 0; k < boardConglomerates.Count; k++)
            {
                modes[boardConglomerates[k].groupNo - 1] = boardConglomerates[k].TaskMode;
            }

            artnetManager.SendRDMPacket(new byte[] { 0x85, 0x00 }, modes);
            artnetManager.SendRDMPacket(new byte[] { 0x85, 0x02 }, new byte[] { (byte)maxGroups });

            // This also empties the caller's list, since the same list reference is held.
            boardConglomerates.Clear();
            CheckReceived();
        }

        async void CheckReceived()
        {
            bool check = false;
            await Task.Delay(TimeSpan.FromSeconds(10));
            foreach(var item in artnetManager.RDMReplyList)
            {
                if(!item.Confirmation)
                {
                    // Resends using the second byte of the reply's pID and the reply's own data.
                    artnetManager.SendRDMPacket(new byte[] { 0x85, item.pID[1] }, item.data);
                    check = true;
                }
            }
            artnetManager.CheckReceive();
            // The recursive call is not awaited, so count is incremented while it waits: round one
            // sets count to 1, round two sets it to 2, and round three closes even with
            // unconfirmed replies.
            if(check && count != 2)
            {
                CheckReceived();
            }
            else
            {
                try
                {
                    artnetManager.ClearRDMReplyList();
                    await PopupNavigation.Instance.PopAsync(true);
                }
                catch (Exception)
                {

                }
            }
            count = count + 1;
        }

        protected override bool OnBackButtonPressed()
        {
            // Return true if you don't want to close this popup page when a back button is pressed
            return true;
        }

        // Invoked when background is clicked
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the popup page is clicked
            return false;
        }
    }
}
