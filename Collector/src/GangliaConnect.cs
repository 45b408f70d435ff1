using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;          
using System.Net.Sockets;

namespace Collector 
{
	internal class GangliaConnect
	{
		string	hostname;
		int		port;		
		public	string data;
		public	string exMessage;
		
		public GangliaConnect(string HostName, int Port)
		{
			hostname	= HostName;
			port		= Port;	
			data		= "";
		}

		public bool Connect()
		{
			using(TcpClient client	= new TcpClient(AddressFamily.InterNetwork))
			{
				if(client != null)
				{
					// use the data immediatly just as if we went to a file
					// so don't let it lag, if it does the gmond socket could
					// be left open and keep getting read by another listener
					client.NoDelay = true;				

					try
					{
						client.Connect(hostname, port);
					}
					catch(Exception e)
					{
						exMessage = e.Message;
						return false;
					}	
					if(client.Connected == true)
					{				
						NetworkStream strm		= client.GetStream();
						int waited				= 0;
						while(strm.DataAvailable == false)
						{
							// a daemon that closes the connection, or sends nothing for
							// 30 seconds, gives no data
							if(waited >= 30000 || (client.Client.Poll(0, SelectMode.SelectRead) && client.Available == 0))
							{
								exMessage = "No data from " + hostname + ":" + port;
								return false;
							}
							System.Threading.Thread.Sleep(100);
							waited += 100;
						}			
			
						using(StreamReader sr = new StreamReader(strm))
						{
							if(sr != null)
							{
								data = sr.ReadToEnd();
								return true;
							}						
						}
					}
				}
			}
			return false;										
		}				
	}
}
