namespace RENRIREN
{
	/// <summary>
	/// One row of the transceiver table, filled by Infrastructure.ReadTRXparams. The *AsString
	/// values are what the grid and the PDF show; the *State values colour the grid cells.
	/// </summary>
	public class TrxParams
	{
		public enum eType
		{
			TRX40,
			TRX45,
			TRX50
		}

		public enum eTRX_PARAM_STATE
		{
			OK,
			WARNING,
			FAULTY
		}

		private int mPort;
		private bool mIqOffsetNa;

		public TrxParams(int port)
		{
			mPort = port;
		}

		// 0-based port
		public int Port {
			get { return mPort; }
		}

		public string Hwid { get; set; }
		public string Swid { get; set; }
		public string Type { get; set; }
		public byte HwStatus { get; set; }
		// 5 = application running
		public byte SwStatus { get; set; }
		// 1 = OK, 0 = faulty, 2 = unknown
		public byte IrLedStatus { get; set; }
		// 0 when unknown
		public int CableDelay { get; set; }
		public int Threshold { get; set; }
		public int Multiplier { get; set; }
		public uint Noise { get; set; }
		public byte SNRMult { get; set; }
		public bool C3Mode { get; set; }
		public bool OldDmMode { get; set; }

		private int mIqOffset;
		public int IqOffset {
			get { return mIqOffset; }
			set {
				mIqOffset = value;
				mIqOffsetNa = false;
			}
		}

		// Sets the IQ offset of a transceiver that could not be read: it shows as n/a
		public int IqOffsetNa {
			set {
				mIqOffset = value;
				mIqOffsetNa = true;
			}
		}

		private bool Running {
			get { return SwStatus == 5; }
		}

		/// <summary>
		/// The type that Infrastructure.ScanForTrx chose, from the type text.
		/// </summary>
		public eType TypeAsEnum {
			get {
				if (Type != null && Type.Contains("TRX50")) {
					return eType.TRX50;
				}
				if (Type != null && Type.Contains("TRX45")) {
					return eType.TRX45;
				}
				return eType.TRX40;
			}
		}

		public string HwStatusAsString {
			get { return HwStatus == 0 ? "OK" : "Error " + HwStatus; }
		}

		public string SwStatusAsString {
			get { return Running ? "Running" : "Not running (" + SwStatus + ")"; }
		}

		public string IrLedStatusAsString {
			get {
				switch (IrLedStatus) {
					case 1:
						return "OK";
					case 0:
						return "Faulty";
					default:
						return "Unknown";
				}
			}
		}

		public string ThresholdAsString {
			get { return Running ? Threshold.ToString() : "n/a"; }
		}

		public string MultiplierAsString {
			get { return Running ? Multiplier.ToString() : "n/a"; }
		}

		public string IqOffsetAsString {
			get { return mIqOffsetNa ? "n/a" : mIqOffset.ToString(); }
		}

		// Noise, SNR multiplier, C3 mode and old DM mode exist on a running TRX50 only
		private bool Trx50Running {
			get { return Running && TypeAsEnum == eType.TRX50; }
		}

		public string NoiseAsString {
			get { return Trx50Running ? Noise.ToString() : "n/a"; }
		}

		public string SNRMultAsString {
			get { return Trx50Running ? SNRMult.ToString() : "n/a"; }
		}

		public string C3ModeAsString {
			get { return Trx50Running ? (C3Mode ? "On" : "Off") : "n/a"; }
		}

		public string OldDmModeAsString {
			get { return Trx50Running ? (OldDmMode ? "On" : "Off") : "n/a"; }
		}

		public eTRX_PARAM_STATE HwidState {
			get { return string.IsNullOrEmpty(Hwid) ? eTRX_PARAM_STATE.FAULTY : eTRX_PARAM_STATE.OK; }
		}

		public eTRX_PARAM_STATE SwidState {
			get { return string.IsNullOrEmpty(Swid) ? eTRX_PARAM_STATE.FAULTY : eTRX_PARAM_STATE.OK; }
		}

		public eTRX_PARAM_STATE IrLedStatusState {
			get {
				switch (IrLedStatus) {
					case 1:
						return eTRX_PARAM_STATE.OK;
					case 0:
						return eTRX_PARAM_STATE.FAULTY;
					default:
						return eTRX_PARAM_STATE.WARNING;
				}
			}
		}

		public eTRX_PARAM_STATE CableDelayState {
			get { return Running ? eTRX_PARAM_STATE.OK : eTRX_PARAM_STATE.WARNING; }
		}

		public eTRX_PARAM_STATE HwStatusState {
			get { return HwStatus == 0 ? eTRX_PARAM_STATE.OK : eTRX_PARAM_STATE.FAULTY; }
		}

		public eTRX_PARAM_STATE SwStatusState {
			get { return Running ? eTRX_PARAM_STATE.OK : eTRX_PARAM_STATE.FAULTY; }
		}

		public eTRX_PARAM_STATE TypeState {
			get { return string.IsNullOrEmpty(Type) ? eTRX_PARAM_STATE.WARNING : eTRX_PARAM_STATE.OK; }
		}

		// The port cell shows the worst state of the row
		public eTRX_PARAM_STATE TrxState {
			get {
				eTRX_PARAM_STATE[] states = { HwidState, SwidState, IrLedStatusState, CableDelayState, HwStatusState, SwStatusState, TypeState };
				eTRX_PARAM_STATE worst = eTRX_PARAM_STATE.OK;
				foreach (eTRX_PARAM_STATE s in states) {
					if (s > worst) {
						worst = s;
					}
				}
				return worst;
			}
		}
	}
}
