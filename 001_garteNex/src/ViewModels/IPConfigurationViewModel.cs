/*
 * Validates and stores the local IP and subnet typed on the IP configuration view. SaveDetails
 * reads both entry fields and parses each as an IP address. Each valid value is saved into the
 * IPConfiguration singleton, and each bad one is flagged on the view. Only when both pass does it
 * call PushUp on the MainPage singleton.
 */
using System;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using garteNex.Database;
using garteNex.Views;
using Xamarin.Forms;

namespace garteNex.ViewModels
{
    public class IPConfigurationViewModel : BaseViewModel
    {
        IPConfigurationView iPConfigurationView;
		IPConfiguration iPConfiguration;
        MainPage mainPage;
		
		
		/// <summary>
		/// The view is kept so the command can read its entries and report errors back to it.
		/// </summary>
		public IPConfigurationViewModel(IPConfigurationView iPConfigurationView)
		{
            this.iPConfigurationView = iPConfigurationView;
			iPConfiguration = IPConfiguration.GetInstance();
            mainPage = MainPage.GetInstance();
		}

		public ICommand SaveDetails
		{
			get
			{
				return new Command(() =>
									{
										// Entry text can be null. That case is reported as an
										// error, just like text that fails to parse.
										string LocalIPString = iPConfigurationView.LocalIPEntry.Text;
										string SubNetIPString = iPConfigurationView.SubNetIPEntry.Text;

										
										bool shouldChangeMainPage = true;
										
										if (!(LocalIPString is null))
										{
											try
											{
                                                // IPAddress.Parse throws on text it cannot parse,
                                                // including an empty string, so reaching setLocalIP
                                                // means the text parsed. The catch turns the
                                                // exception into an entry error and blocks
                                                // navigation.
                                                if (!( IPAddress.Parse(LocalIPString) is null))
                                                {
                                                    iPConfiguration.setLocalIP(LocalIPString);
                                                }
											}
											catch(Exception e )
											{
                                                shouldChangeMainPage = false;
                                                iPConfigurationView.LocalIPEntryError();
											}
										}
										else
										{
                                            iPConfigurationView.LocalIPEntryError();
											shouldChangeMainPage = false;
										}
                                        // The subnet is checked independently of the local IP.
                                        // Both errors can therefore show at once, and a valid
                                        // local IP is already saved even when the subnet fails.
                                        if (!(SubNetIPString is null))
                                        {
                                            try
                                            {
                                                if (!(IPAddress.Parse(SubNetIPString) is null))
                                                {
                                                    iPConfiguration.setLocalSubNet(SubNetIPString);
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                shouldChangeMainPage = false;
                                                iPConfigurationView.LocalSubNetEntryError();
                                            }
                                        }
                                        else
                                        {
                                            iPConfigurationView.LocalSubNetEntryError();
                                            shouldChangeMainPage = false;
                                        }
                                        // This stays true only if neither field reset it to false.
                                        if(shouldChangeMainPage)
                                        {
                                            mainPage.PushUp();
                                        }


									});
			}
		}

    }
}
