// Stand-in for the handheld's device id, which this machine does not have. Its bytes come from
// this machine's name, so they are the same on every call; registration codes stay tied to them.
using System;
using System.Security.Cryptography;
using System.Text;

namespace SLS
{
	public class DeviceID
	{
		public byte[] ToByteArray()
		{
			return MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName));
		}
	}
}
