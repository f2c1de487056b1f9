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
		public void StationInformIsParsedIntoTheFieldsIpRegShows()
		{
			var p = new DHCPpacket(StationInform());

			Assert.True(p.EllatiaKeyValid);
			Assert.Equal(DHCPpacket.MESSTYPE.INFORM, p.MessageType);
			Assert.Equal("00:13:AB:01:02:0F", p.MacAddress);
			Assert.Equal("bs-shop1", p.Hostname);
			Assert.Equal("10.99.0.2", p.IpAddress);
			Assert.Equal("255.255.255.0", p.SubnetMask);
			Assert.Equal("10.99.0.1", p.Gateway);
			Assert.Equal(5, p.EllatiaInterval);
			Assert.True(p.EllatiaStatic);
			Assert.True(p.LastComm.Length >= 2);
			Assert.True((DateTime.Now - p.LastCommAsDate).TotalSeconds < 5);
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

		[Fact]
		public void ReplyBuiltAsIpRegBuildsItParsesBack()
		{
			var request = new DHCPpacket(StationInform());
			// As IpReg.CreateResponsePacket does for a static station with interval 7.
			var answer = new DHCPpacket(DHCPpacket.MESSTYPE.ACK);
			answer.xid = request.xid;
			answer.ciaddr = new byte[] { 0, 0, 0, 0 };
			answer.yiaddr = new byte[] { 10, 99, 0, 50 };
			answer.siaddr = new byte[] { 10, 99, 0, 1 };
			answer.chaddr = request.chaddr;
			answer[54] = new byte[] { 10, 99, 0, 1 };
			byte[] array = InfraStructureUtility.Utility.U16AsByteArray((uint)7);
			answer[252] = new byte[] { array[1], array[0] };
			answer[254] = new byte[8];
			answer[253] = new byte[] { 1 };
			answer[1] = new byte[] { 255, 255, 0, 0 };
			answer[3] = new byte[] { 10, 99, 0, 254 };
			answer[51] = new byte[] { 30, 19, 56, 0 };

			byte[] raw = answer.Raw;
			var back = new DHCPpacket(raw);

			Assert.True(raw.Length >= 300);
			Assert.Equal(2, raw[0]);
			Assert.Equal(new byte[] { 10, 99, 0, 50 }, new[] { raw[16], raw[17], raw[18], raw[19] });
			Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, back.xid);
			Assert.Equal(DHCPpacket.MESSTYPE.ACK, back.MessageType);
			Assert.Equal("00:13:AB:01:02:0F", back.MacAddress);
			Assert.Equal("255.255.0.0", back.SubnetMask);
			Assert.Equal("10.99.0.254", back.Gateway);
			Assert.Equal(7, back.EllatiaInterval);
			Assert.True(back.EllatiaStatic);
			Assert.Equal(new byte[] { 10, 99, 0, 1 }, back[54]);
			Assert.Equal(new byte[] { 30, 19, 56, 0 }, back[51]);
			Assert.Equal(new byte[8], back[254]);
		}

		[Fact]
		public void TrxParamsStatesOfRunningAndNotRunningTransceiver()
		{
			// As ReadTRXparams fills a running TRX50 and a TRX40 that is not booted.
			var running = new TrxParams(2) { Hwid = "HW0123456789506100", Swid = "TRX50-S2018010115", Type = "TRX50", SwStatus = 5, IrLedStatus = 1, CableDelay = 12, Threshold = 40, Multiplier = 3, IqOffset = 0, Noise = 77, SNRMult = 4, C3Mode = true };
			var booting = new TrxParams(3) { Hwid = "HW0123456789400100", Swid = "TRX40-BOOT", Type = "TRX40", SwStatus = 2, IrLedStatus = 2, CableDelay = 0, Threshold = 0, Multiplier = 0, IqOffsetNa = 0 };

			Assert.Equal(TrxParams.eType.TRX50, running.TypeAsEnum);
			Assert.Equal(TrxParams.eTRX_PARAM_STATE.OK, running.SwStatusState);
			Assert.Equal(TrxParams.eTRX_PARAM_STATE.OK, running.TrxState);
			Assert.Equal("0", running.IqOffsetAsString);
			Assert.Equal("77", running.NoiseAsString);
			Assert.Equal("On", running.C3ModeAsString);

			Assert.Equal(TrxParams.eType.TRX40, booting.TypeAsEnum);
			Assert.Equal(TrxParams.eTRX_PARAM_STATE.FAULTY, booting.SwStatusState);
			Assert.Equal(TrxParams.eTRX_PARAM_STATE.WARNING, booting.IrLedStatusState);
			Assert.Equal(TrxParams.eTRX_PARAM_STATE.FAULTY, booting.TrxState);
			Assert.Equal("n/a", booting.IqOffsetAsString);
			Assert.Equal("n/a", booting.ThresholdAsString);
			Assert.Equal("n/a", booting.NoiseAsString);
		}
	}
}
