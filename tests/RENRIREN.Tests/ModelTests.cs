using System;
using System.Collections.Generic;
using System.Text;
using RENRIREN;
using Xunit;

namespace RENRIREN.Tests
{
	public class ModelTests
	{
		// A DHCP INFORM as a base station sends it: BOOTREQUEST, its MAC, current IP in ciaddr,
		// hostname, mask, router, interval (252), static (253) and key (254).
		private static byte[] StationInform()
		{
			var b = new List<byte>(new byte[240]);
			b[0] = 1; b[1] = 1; b[2] = 6;
			b[4] = 0x12; b[5] = 0x34; b[6] = 0x56; b[7] = 0x78;
			byte[] ip = { 10, 99, 0, 2 }, mac = { 0x00, 0x13, 0xAB, 0x01, 0x02, 0x0F };
			for (int i = 0; i < 4; i++) b[12 + i] = ip[i];
			for (int i = 0; i < 6; i++) b[28 + i] = mac[i];
			b[236] = 99; b[237] = 130; b[238] = 83; b[239] = 99;
			void Opt(byte code, params byte[] v) { b.Add(code); b.Add((byte)v.Length); b.AddRange(v); }
			Opt(53, 8);
			Opt(12, Encoding.ASCII.GetBytes("bs-shop1"));
			Opt(1, 255, 255, 255, 0);
			Opt(3, 10, 99, 0, 1);
			Opt(252, 0, 5);
			Opt(253, 1);
			Opt(254, 0, 0, 0, 0, 0, 0, 0, 0);
			b.Add(255);
			return b.ToArray();
		}

		[Fact]
		public void ForeignOrTruncatedPacketIsNotValid()
		{
			byte[] inform = StationInform();
			// An ordinary client's DHCP request: the key option 254 (11 bytes from the end) becomes 250.
			byte[] foreign = (byte[])inform.Clone();
			foreign[foreign.Length - 11] = 250;
			// Cut inside the options, cut inside the header, and a reply instead of a request.
			byte[] cutOptions = new byte[inform.Length - 5];
			Array.Copy(inform, cutOptions, cutOptions.Length);
			byte[] cutHeader = new byte[100];
			Array.Copy(inform, cutHeader, cutHeader.Length);
			byte[] reply = (byte[])inform.Clone();
			reply[0] = 2;

			Assert.False(new DHCPpacket(foreign).EllatiaKeyValid);
			Assert.False(new DHCPpacket(cutOptions).EllatiaKeyValid);
			Assert.False(new DHCPpacket(cutHeader).EllatiaKeyValid);
			Assert.False(new DHCPpacket(reply).EllatiaKeyValid);
			Assert.False(new DHCPpacket(new byte[0]).EllatiaKeyValid);
		}
	}
}
