/*
 * Android side of the UDP test interface: setup and starting to receive do nothing, and each
 * receive returns the same fixed string.
 */
using Android.Net;
using Xamarin.Forms;
using Xamarin.Essentials;
using System.Net.Sockets;
using System.Timers;

using AUdpSocket = System.Net.Sockets.UdpClient;


namespace garteNex.Droid
{
	public class IUdpTestAndroid : Interfaces.IUdpTest
	{
		public void Create()
		{
		}

		public string OnReceived()
		{
			return "zet";
		}

		public void StartReceiving()
		{

		}


	}
}
