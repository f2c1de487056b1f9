using System;
using System.Collections.Generic;
using System.Text;

namespace RENRIREN
{
	/// <summary>
	/// A BOOTP/DHCP datagram. Parsing never throws: a foreign or short packet is simply not
	/// valid. A reply is built from new DHCPpacket(MESSTYPE), the copied fields and the option
	/// indexer, and sent as Raw.
	/// </summary>
	public class DHCPpacket
	{
		// Option 53 values (RFC 2132)
		public enum MESSTYPE : byte
		{
			DISCOVER = 1,
			OFFER = 2,
			ACK = 5,
			INFORM = 8
		}

		private const int OPTIONS_INDEX = 240;
		private const int MIN_LENGTH = 300;
		private static readonly byte[] MAGIC_COOKIE = { 99, 130, 83, 99 };

		private byte mOp;
		private byte mHlen;
		private bool mValid;
		private DateTime mLastCommAsDate;
		private Dictionary<int, byte[]> mOptions = new Dictionary<int, byte[]>();

		public byte[] xid { get; set; } = new byte[4];
		public byte[] ciaddr { get; set; } = new byte[4];
		public byte[] yiaddr { get; set; } = new byte[4];
		public byte[] siaddr { get; set; } = new byte[4];
		public byte[] chaddr { get; set; } = new byte[16];

		/// <summary>
		/// Parses a received datagram.
		/// </summary>
		public DHCPpacket(byte[] raw)
		{
			mLastCommAsDate = DateTime.Now;
			if (raw == null || raw.Length < OPTIONS_INDEX) {
				return;
			}
			for (int i = 0; i <= 3; i++) {
				if (raw[236 + i] != MAGIC_COOKIE[i]) {
					return;
				}
			}
			mOp = raw[0];
			mHlen = Math.Min(raw[2], (byte)16);
			Array.Copy(raw, 4, xid, 0, 4);
			Array.Copy(raw, 12, ciaddr, 0, 4);
			Array.Copy(raw, 16, yiaddr, 0, 4);
			Array.Copy(raw, 20, siaddr, 0, 4);
			Array.Copy(raw, 28, chaddr, 0, 16);

			// Options: code, length, value; pad 0, end 255. Valid only when the end is reached.
			int pos = OPTIONS_INDEX;
			while (pos < raw.Length) {
				byte code = raw[pos];
				if (code == 0) {
					pos++;
				} else if (code == 255) {
					mValid = true;
					return;
				} else {
					if (pos + 1 >= raw.Length || pos + 2 + raw[pos + 1] > raw.Length) {
						return;
					}
					byte[] value = new byte[raw[pos + 1]];
					Array.Copy(raw, pos + 2, value, 0, value.Length);
					mOptions[code] = value;
					pos += 2 + value.Length;
				}
			}
		}

		/// <summary>
		/// An empty reply (BOOTREPLY, Ethernet) of the given message type.
		/// </summary>
		public DHCPpacket(MESSTYPE type)
		{
			mOp = 2;
			mHlen = 6;
			mValid = true;
			mLastCommAsDate = DateTime.Now;
			mOptions[53] = new byte[] { (byte)type };
		}

		public byte[] this[int option] {
			get { return mOptions.ContainsKey(option) ? mOptions[option] : null; }
			set { mOptions[option] = value; }
		}

		/// <summary>
		/// True for a base station's request: a whole BOOTREQUEST carrying the base station key
		/// (option 254).
		/// </summary>
		public bool EllatiaKeyValid {
			get { return mValid && mOp == 1 && mOptions.ContainsKey(254); }
		}

		public MESSTYPE MessageType {
			get { return (MESSTYPE)(this[53] != null && this[53].Length > 0 ? this[53][0] : 0); }
		}

		// XX:XX:XX:XX:XX:XX
		public string MacAddress {
			get {
				string[] parts = new string[mHlen];
				for (int i = 0; i < mHlen; i++) {
					parts[i] = chaddr[i].ToString("X2");
				}
				return string.Join(":", parts);
			}
		}

		public string Hostname {
			get { return this[12] == null ? "" : Encoding.ASCII.GetString(this[12]).TrimEnd('\0'); }
		}

		// The station's current address (ciaddr)
		public string IpAddress {
			get { return AsDottedQuad(ciaddr); }
		}

		public string SubnetMask {
			get { return AsDottedQuad(this[1]); }
		}

		public string Gateway {
			get { return AsDottedQuad(this[3]); }
		}

		// Option 252: minutes, 2 bytes, most significant first
		public int EllatiaInterval {
			get { return this[252] != null && this[252].Length >= 2 ? this[252][0] * 256 + this[252][1] : 0; }
		}

		// Option 253: 1 = static
		public bool EllatiaStatic {
			get { return this[253] != null && this[253].Length >= 1 && this[253][0] == 1; }
		}

		// Date and time of reception
		public string[] LastComm {
			get { return new string[] { mLastCommAsDate.ToShortDateString(), mLastCommAsDate.ToLongTimeString() }; }
		}

		public DateTime LastCommAsDate {
			get { return mLastCommAsDate; }
		}

		/// <summary>
		/// The datagram: the BOOTP header, the magic cookie, the options and the end option,
		/// padded to the BOOTP minimum of 300 bytes.
		/// </summary>
		public byte[] Raw {
			get {
				List<byte> buf = new List<byte>(new byte[OPTIONS_INDEX]);
				buf[0] = mOp;
				buf[1] = 1;
				buf[2] = mHlen;
				for (int i = 0; i <= 3; i++) {
					buf[4 + i] = xid[i];
					buf[12 + i] = ciaddr[i];
					buf[16 + i] = yiaddr[i];
					buf[20 + i] = siaddr[i];
					buf[236 + i] = MAGIC_COOKIE[i];
				}
				for (int i = 0; i <= 15; i++) {
					buf[28 + i] = chaddr[i];
				}
				foreach (KeyValuePair<int, byte[]> option in mOptions) {
					buf.Add((byte)option.Key);
					buf.Add((byte)option.Value.Length);
					buf.AddRange(option.Value);
				}
				buf.Add(255);
				while (buf.Count < MIN_LENGTH) {
					buf.Add(0);
				}
				return buf.ToArray();
			}
		}

		// "0.0.0.0" when the value is absent
		private static string AsDottedQuad(byte[] b)
		{
			return b != null && b.Length >= 4 ? b[0] + "." + b[1] + "." + b[2] + "." + b[3] : "0.0.0.0";
		}
	}
}
