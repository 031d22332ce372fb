/*
 * Keeps a bindable list of classic Bluetooth devices and opens serial-port connections to them.
 * Without a default radio, the constructor only sets NoRadio. Otherwise a background worker lists
 * the paired devices, then keeps running discovery while the client is disconnected. Connect
 * returns the client's stream, and Disconnect clears the list and closes the client.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace belratec
{
	public class BtManager
	{
		private readonly BluetoothClient _client;
		public bool                      NoRadio;


		public BindingList<BluetoothDevice> DeviceList
		{
			get;
			set;
		}


		public BtManager()
		{
			var radio = BluetoothRadio.Default;
			if ( radio == null )
			{
				NoRadio = true;
				return;
			}

			_client    = new BluetoothClient();
			DeviceList = new BindingList<BluetoothDevice>();
			var bgWorker = new BackgroundWorker
						   {
							   WorkerSupportsCancellation = false
						   };

			bgWorker.DoWork += ClassicScanWorker_DoWork;
			bgWorker.RunWorkerAsync();

			BluetoothLE.Ble.Start();
		}


		public void ClassicScanWorker_DoWork( object sender,DoWorkEventArgs e )
		{
			foreach ( var dev in _client.PairedDevices )
			{
				if ( dev.DeviceName.Length > 0 )
				{
					DeviceList.Add(new BluetoothDevice
								   {
									   Name = dev.DeviceName,
									   Bl   = dev
								   });
				}
			}

			while ( true )
			{
				// The loop never exits; while connected, it polls once a second instead of
				// discovering.
				if ( _client.Connected )
				{
					Thread.Sleep(1000);
				}
				else
				{
					foreach ( var device in _client.DiscoverDevices() )
					{
						if ( device.DeviceName.Length == 0 )
						{
							continue;
						}

						// Skips devices already listed by address; the null-conditional lets
						// entries without a Bl record compare as no match.
						if ( DeviceList.Any(b => b.Bl?.DeviceAddress == device.DeviceAddress) )
						{
							continue;
						}

						if ( device.DeviceName.Contains("DALNELOR") || device.DeviceName.Contains("Taltalia") || device.DeviceName.Contains("Model") || device.DeviceName.Contains("ZENVOVAN") )
						{
							// The list is bound to the connect pane, so it changes on the UI thread.
							Program.main.Invoke(new MethodInvoker(() => DeviceList.Add(new BluetoothDevice
										   {
											   Name = device.DeviceName,
											   Bl   = device
										   })));
						}

						// Runs for every named, unlisted device, including ones the name filter
						// rejected.
						Program.main.ConnectDock.RefreshList();
					}
				}
			}
		}


		public bool Connect( BluetoothDeviceInfo device,out NetworkStream st )
		{
			st = null;
			try
			{
				// Only unpaired devices get a pairing request; any exception from pairing or
				// connecting returns false with st still null.
				if ( _client.PairedDevices.All(d => device.DeviceAddress != d.DeviceAddress) )
				{
					BluetoothSecurity.PairRequest(device.DeviceAddress,"1234");
				}

				_client.Connect(device.DeviceAddress,BluetoothService.SerialPort);
			}
			catch ( Exception )
			{
				return false;
			}

			st             = _client.GetStream();
			st.ReadTimeout = 1;
			return true;
		}


		public void Disconnect()
		{
			// Both may be null when no radio was found.
			DeviceList?.Clear();
			_client?.Close();
		}
	}
}
