using System;
using System.Xml.Serialization;
using System.Net;

namespace Garvanex.Shell.Helpers
{
	public static class IpHelper
	{
		//--------------------------------------------------------------------------
		public static IPAddress Increment( this IPAddress ip, int increment = 1 )
		{
			// The first four address bytes are read as one integer so the address can be stepped
			// arithmetically; only IPv4 fits this.
			int value = BitConverter.ToInt32( ip.GetAddressBytes(), 0 );

			value = IPAddress.NetworkToHostOrder( value );
			value += increment;
			value = IPAddress.HostToNetworkOrder( value );

			var incremented = BitConverter.GetBytes( value );

			return new IPAddress( incremented );
		}
	}
}
