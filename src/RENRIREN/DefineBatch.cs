using System;
using System.Windows.Forms;

namespace RENRIREN
{
	/// <summary>
	/// Batch of test labels for the E5 IR link test. The user scans or types one barcode at a
	/// time (a scanner ends each barcode with Enter, which adds it); an empty entry, or one more
	/// than MaxBatchSize, is refused. OK keeps the list as Batch, Cancel keeps the previous batch.
	/// </summary>
	public partial class DefineBatch : System.Windows.Forms.Form
	{
		public int PlType { get; set; }
		public int MaxBatchSize { get; set; }
		public string[] Batch { get; private set; } = new string[0];

		public int BatchSize
		{
			get
			{
				return Batch.Length;
			}
		}

		public DefineBatch()
		{
			VisibleChanged += DefineBatch_VisibleChanged;
			InitializeComponent();
		}

		/// <summary>
		/// The same dialog is shown again and again, so each showing starts from the batch in
		/// use, and the label type and limit set just before.
		/// </summary>
		private void DefineBatch_VisibleChanged(object sender, EventArgs e)
		{
			if (Visible)
			{
				lstBatch.Items.Clear();
				lstBatch.Items.AddRange(Batch);
				txtBarcode.Text = "";
				ActiveControl = txtBarcode;
				lblInfo.Text = "Scan or type the barcodes of up to " + MaxBatchSize + " test labels (type " + PlType + "), Enter after each.";
			}
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			string barcode = txtBarcode.Text.Trim();
			if (barcode.Length == 0)
			{
				lblInfo.Text = "Empty entry refused.";
			}
			else if (lstBatch.Items.Count >= MaxBatchSize)
			{
				lblInfo.Text = "Batch full: at most " + MaxBatchSize + " test labels. " + barcode + " refused.";
			}
			else
			{
				lstBatch.Items.Add(barcode);
				txtBarcode.Text = "";
				lblInfo.Text = lstBatch.Items.Count + " of " + MaxBatchSize + " test labels.";
			}
			txtBarcode.Focus();
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string[] batch = new string[lstBatch.Items.Count];
			lstBatch.Items.CopyTo(batch, 0);
			Batch = batch;
			DialogResult = DialogResult.OK;
		}
	}
}
