using RENRIREN;
using Xunit;

namespace RENRIREN.Tests
{
	public class DialogTests
	{
		/// <summary>
		/// The test-label batch takes barcodes as the Add button (Enter) does, refuses an empty
		/// entry and one more than MaxBatchSize, and OK hands the list on as Batch.
		/// </summary>
		[Fact]
		public void BatchRefusesEmptyEntryAndMoreThanMaxBatchSize()
		{
			using (DefineBatch batch = new DefineBatch())
			{
				batch.PlType = 1536;
				batch.MaxBatchSize = 2;
				batch.Show();
				foreach (string barcode in new string[] { "E5A1", " ", "E5A2", "E5A3" })
				{
					batch.txtBarcode.Text = barcode;
					batch.btnAdd.PerformClick();
				}
				batch.btnOK.PerformClick();
				Assert.Equal(new string[] { "E5A1", "E5A2" }, batch.Batch);
				Assert.Equal(2, batch.BatchSize);
			}
		}
	}
}
