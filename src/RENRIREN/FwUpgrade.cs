/*
 * Loads a firmware image and sends it in packets to a base station or transceiver on a
 * BackgroundWorker, logging progress rows into the main form's firmware list view. Run chooses the
 * packet size and loader by target: a hex file for BSE3, BSE32L and TRX50, or a zip holding a
 * kernel and a ramdisk for BSE32. The worker then writes the hex image in memory chunks, or runs
 * kernel download, ramdisk download and environment switch in that order. Failures are stored in
 * mException and set mCancelled through Cancel, and RunWorkerCompleted turns that state into one
 * result for modFW. Cancel needs the worker that Run creates.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Win32;
using Ionic.Zip;

namespace RENRIREN
{
    public class FwUpgrade
    {
        /// <summary>
        /// Command codes of the BSE32 transfer; UpgradeE32 and SwitchEnvE32 write the same values
        /// as literal bytes.
        /// </summary>
        enum eBSE32Cmd
        {
            TD_IMAGE = 0x20,
            TD_PACKET = 0x21,
            TD_SWITCHENV = 0x22
        }

        /// <summary>
        /// Cast to a byte and sent as the first data byte of the start frame, so KERNEL is 0 and
        /// RAMDISK is 1.
        /// </summary>
        enum eBSE32ImageType
        {
            KERNEL,
            RAMDISK
        }

        /// <summary>
        /// Picks the loader, the packet size and the write path used by Run and the worker.
        /// </summary>
        public enum eTarget
        {
            TRX50,
            BSE3,
            BSE32,
            BSE32L
        }

        /// <summary>
        /// Assigning a worker detaches the three handlers from the old one and attaches them to the
        /// new one, so events only reach this object from the current worker.
        /// </summary>
        [AccessedThroughProperty("mWorker")]
        BackgroundWorker _mWorker;
        BackgroundWorker mWorker
        {
            get
            {
                return _mWorker;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {

                RunWorkerCompletedEventHandler _mWorker_RunWorkerCompleted = RunWorkerCompleted;
                ProgressChangedEventHandler _mWorker_ProgressChanged = ProgressChanged;
                DoWorkEventHandler _mWorker_DoWork = mWorker_DoWork;
                if (_mWorker != null)
                {
                    _mWorker.RunWorkerCompleted -= _mWorker_RunWorkerCompleted;
                    _mWorker.ProgressChanged -= _mWorker_ProgressChanged;
                    _mWorker.DoWork -= _mWorker_DoWork;
                }
                _mWorker = value;
                if (_mWorker != null)
                {
                    _mWorker.RunWorkerCompleted += _mWorker_RunWorkerCompleted;
                    _mWorker.ProgressChanged += _mWorker_ProgressChanged;
                    _mWorker.DoWork += _mWorker_DoWork;
                }
            }
        }
        /// <summary>
        /// Stored from the constructor and used for the command queue timeout and the hex memory
        /// writes.
        /// </summary>
        InfraStructureComponent.BaseStation mBasestation;
        eTarget mTarget;
        string mFile;
        /// <summary>
        /// Hex image flattened into one contiguous array by GetFw.
        /// </summary>
        byte[] mFw;
        /// <summary>
        /// Filled by GetKernelAndRamdisk; UpgradeE32 resets Position to 0 before computing the CRC
        /// and again before reading packets.
        /// </summary>
        MemoryStream mKernel, mRamdisk;
        /// <summary>
        /// For BSE32 this is the exact data size per frame; for hex targets UpgradeHex sends
        /// mPacketSize + 1 bytes per full chunk, so 128 for BSE3 and BSE32L and 32 for TRX50.
        /// </summary>
        int mPacketSize;
        /// <summary>
        /// Set only by Cancel, which the error paths also call; the BSE32 steps and the completion
        /// handler read it.
        /// </summary>
        bool mCancelled;
        /// <summary>
        /// Holds the most recent failure; RunWorkerCompleted gives it priority over cancellation.
        /// </summary>
        Exception mException;

        const byte BSE3packetSize = 127;
        const ushort BSE32packetSize = 8192;
        const byte TRX50packetSize = 31;

        /// <summary>
        /// bs is only copied into the field; the reference parameter is not written back.
        /// </summary>
        public FwUpgrade(ref InfraStructureComponent.BaseStation bs, eTarget target, string file)
        {
            mBasestation = bs;
            mTarget = target;
            mFile = file;
            mCancelled = false;
        }

        /// <summary>
        /// Loading runs on the calling thread, so a bad file fails here and the worker is never
        /// created; only the message survives the rethrow.
        /// </summary>
        public void Run()
        {
            try
            {
                // Read file and get it ready for transport
                if (mTarget == eTarget.BSE3)
                {
                    mPacketSize = BSE3packetSize;
                    GetFw("BSE3");
                }

                else if (mTarget == eTarget.BSE32L)
                {
                    mPacketSize = BSE3packetSize;
                    GetFw("BSE32L");
                }
                else if (mTarget == eTarget.BSE32)
                {
                    mPacketSize = BSE32packetSize;
                    GetKernelAndRamdisk();
                }
                else
                {
                    mPacketSize = TRX50packetSize;
                    GetFw("TRX50");
                }

                // Create BackgroundWorker for background task
                mWorker = new BackgroundWorker();
                mWorker.WorkerReportsProgress = true;
                mWorker.WorkerSupportsCancellation = true;
                mWorker.RunWorkerAsync();
            }
            catch (Exception e)
            {
                throw new Exception(e.Message);
            }
        }

        /// <summary>
        /// ReadHexFile returns one ArrayList per row; element 0 of each row is skipped and the rest
        /// are data bytes.
        /// </summary>
        void GetFw(string target)
        {
            int fileLength = 0, count = 0;
            ArrayList hex;

            hex = InfraStructureUtility.Utility.ReadHexFile(mFile, ref count);

            for (int i = 0; i <= (hex.Count - 1); i++)
            {
                // Adds Count - 1 data bytes per row, e.g. rows of 17 and 9 elements give 16 + 8 =
                // 24.
                fileLength = Convert.ToInt32(fileLength + (((ArrayList)hex[i]).Count - 1));
            }
            // The minus one here and the plus one in the allocation cancel out, so the example
            // gives a 24-byte array.
            fileLength = fileLength - 1;
            // allocate memory for image
            mFw = new byte[fileLength + 1];

            int ptr = 0;
            foreach (ArrayList arr in hex)
            {
                // t runs to Count - 2 so that arr[t + 1] reaches the last element, copying
                // elements 1 to Count - 1.
                for (int t = 0; t <= arr.Count - 2; t++)
                {
                    mFw[ptr] = Convert.ToByte(arr[t + 1]);
                    ptr = ptr + 1;
                }
            }
            // Runs on the caller thread from Run, so the list view is touched directly here rather
            // than through ProgressChanged.
            ListViewItem lvitem = new ListViewItem(Common.GetTimeStamp());
            lvitem.SubItems.Add("Firmware size is " + mFw.Length.ToString() + " bytes");
            RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvitem);
            lvitem = new ListViewItem(Common.GetTimeStamp());
            lvitem.SubItems.Add("Downloading firmware to " + target);
            RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvitem);
        }

        /// <summary>
        /// The zip must hold entries M501K and M501R and exactly three entries in all; the third
        /// entry is only logged by name.
        /// </summary>
        void GetKernelAndRamdisk()
        {
            using (var zip = ZipFile.Read(mFile))
            {
                if (!zip.ContainsEntry("M501K"))
                    throw new Exception("Invalid BSE32 FW-file! Kernel file is missing!");
                if (!zip.ContainsEntry("M501R"))
                    throw new Exception("Invalid BSE32 FW-file! Ramdisk file is missing!");
                // A zip with both required entries plus two others also fails here with the SWID
                // message.
                if (zip.Count != 3)
                    throw new Exception("Invalid BSE32 FW-file! SWID file is missing!");

                foreach (var e in zip)
                {
                    string fName = e.FileName;

                    if (fName == "M501K")
                    {
                        // Capacity is preset to the uncompressed size; Extract leaves Position at
                        // the end, which UpgradeE32 later resets.
                        mKernel = new MemoryStream((int)e.UncompressedSize);
                        e.Extract(mKernel);
                        ListViewItem lvitem = new ListViewItem(Common.GetTimeStamp());
                        lvitem.SubItems.Add("Kernel size: " + (e.UncompressedSize / 1024).ToString() + " kB");
                        RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvitem);
                    }
                    else if (fName == "M501R")
                    {
                        mRamdisk = new MemoryStream((int)e.UncompressedSize);
                        e.Extract(mRamdisk);
                        ListViewItem lvitem = new ListViewItem(Common.GetTimeStamp());
                        lvitem.SubItems.Add("Ramdisk size: " + (e.UncompressedSize / 1024).ToString() + " kB");
                        RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvitem);
                    }
                    else
                    {
                        ListViewItem lvitem = new ListViewItem(Common.GetTimeStamp());
                        lvitem.SubItems.Add("SWID: " + e.FileName);
                        RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvitem);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the worker thread. Each BSE32 step checks mCancelled, so a failed kernel
        /// download skips the ramdisk and the switch.
        /// </summary>
        void mWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (mTarget == eTarget.BSE32)
                {
                    if (!mCancelled)
                        UpgradeE32(eBSE32ImageType.KERNEL);

                    // Ramdisk
                    if (!mCancelled)
                        UpgradeE32(eBSE32ImageType.RAMDISK);

                    // Switch Env
                    if (!mCancelled)
                        SwitchEnvE32();
                }
                else
                {
                    UpgradeHex();
                }
            }
            catch (Exception exp)
            {
                // put this here to catch exceptions thrown in the worker method
                mException = exp;
                // Only sets the worker's pending flag, not mCancelled; the completion handler
                // still reports the stored exception first.
                mWorker.CancelAsync();
            }
        }

        /// <summary>
        /// Sends a start frame (command 0x20: image type, random byte, 4-byte length, 2-byte CRC),
        /// then data frames (0x21: frame counter, the same random byte, 2-byte length, data). The
        /// counter starts at 1 and, as a byte, wraps from 255 to 0.
        /// </summary>
        void UpgradeE32(eBSE32ImageType ImageType)
        {
            int bytesSent = 0;
            byte frame = 1;
            Random rand = new Random();
            byte[] bytes = new byte[1];
            rand.NextBytes(bytes);
            byte chksum = bytes[0];
            CommPackets.BSRequestFrame req = new CommPackets.BSRequestFrame();

            // Five seconds for the start frame and the ordinary data frames; only the last frame
            // gets longer.
            mBasestation.CommandQueue.Timeout = 5000;

            if (ImageType == eBSE32ImageType.KERNEL)
                mWorker.ReportProgress(0, "Downloading kernel");
            else
                mWorker.ReportProgress(0, "Downloading ramdisk");

            req.Command = 0x20;
            req.AddDataByte((byte)ImageType);
            req.AddDataByte(chksum);
            int totalBytes;
            int crc;
            if (ImageType == eBSE32ImageType.KERNEL)
            {
                // totalBytes is the last byte index, not the length; the start frame sends
                // totalBytes + 1, the full size.
                totalBytes = (int)mKernel.Length - 1;
                mKernel.Position = 0;
                // The CRC reads through the stream, so Position is reset afterwards or the first
                // Read would return nothing.
                crc = InfraStructureUtility.CrcCalc.CCITT_crc(ref mKernel);
                mKernel.Position = 0;
            }
            else
            {
                totalBytes = (int)(mRamdisk.Length - 1);
                mRamdisk.Position = 0;
                crc = InfraStructureUtility.CrcCalc.CCITT_crc(ref mRamdisk);
                mRamdisk.Position = 0;
            }

            byte[] ia = InfraStructureUtility.Utility.U32AsByteArray(totalBytes + 1);
            req.AddDataByte(ia[0]);
            req.AddDataByte(ia[1]);
            req.AddDataByte(ia[2]);
            req.AddDataByte(ia[3]);

            ia = InfraStructureUtility.Utility.U16AsByteArray(crc);
            req.AddDataByte(ia[0]);
            req.AddDataByte(ia[1]);
            byte cmdException = 0;
            CommPackets.BSResponseFrame resp;
            try
            {
                resp = Common.mInfra.mBasestation.Commands.SendCommand(req, ref cmdException);
                if (resp.Exception != 0)
                {
                    throw new Exception("Base station response exception " + InfraStructureUtility.Utility.ToBHex(resp.Exception));
                }
            }
            catch (Exception ex)
            {
                mException = ex;
                Cancel();
                return;
            }

            // Chunk sizing, e.g. a 20000-byte image gives totalBytes 19999: 8192 at offset 0, 8192
            // at 8192, then 16384 + 8192 >= 19999 gives 19999 - 16384 + 1 = 3616; bytesSent
            // reaches 20000 and the loop ends. An 8192-byte image fits in one frame.
            while (bytesSent < totalBytes)
            {
                req = new CommPackets.BSRequestFrame();
                req.Command = 0x21;
                req.AddDataByte((frame));
                frame = (byte)(frame + 1);
                req.AddDataByte(chksum);

                if ((bytesSent + mPacketSize) < totalBytes)
                {
                    ia = new byte[mPacketSize];
                }
                else
                {
                    ia = new byte[totalBytes - bytesSent + 1];
                }

                byte[] lenrev = InfraStructureUtility.Utility.U16AsByteArray(ia.Length);
                req.AddDataByte(lenrev[0]);
                req.AddDataByte(lenrev[1]);

                if (ImageType == eBSE32ImageType.KERNEL)
                {
                    mKernel.Read(ia, 0, ia.Length);
                }
                else
                {
                    mRamdisk.Read(ia, 0, ia.Length);
                }

                for (int k = 0; k <= (ia.Length - 1); k++)
                {
                    req.AddDataByte(ia[k]);
                }
                // Scaled to stay below 100, e.g. 8192 / 19999 * 100 - 1 = 39.96, which rounds to
                // 40; the first frame gives -1, clamped to 0.
                int progress = (int)(Math.Round((bytesSent / (double)totalBytes) * 100.0 - 1));
                if (progress < 0)
                {
                    progress = 0;
                }
                mWorker.ReportProgress(progress);

                //If the user has canceled the operation, exit the loop
                if (mWorker.CancellationPending)
                {
                    break;
                }

                try
                {
                    // Only the final frame is answered after the flash write, so it gets 60
                    // seconds; the timeout goes back to 5000 on error here or at the start of the
                    // next step.
                    if ((bytesSent + mPacketSize) >= totalBytes)
                    {
                        // increase timeout before 
                        mBasestation.CommandQueue.Timeout = 60000;
                        mWorker.ReportProgress(progress, "Waiting for writing to flash");
                    }

                    cmdException = 0;
                    resp = Common.mInfra.mBasestation.Commands.SendCommand(req, ref cmdException);

                    if (resp.Exception != 0)
                    {
                        // 0x22 and 0x23 are given their own messages; any other nonzero code gets
                        // the generic one, and all of them abort the download through Cancel.
                        if (resp.Exception == 0x22)
                        {
                            throw new Exception("CRC error, exception: 0x" + InfraStructureUtility.Utility.ToBHex(resp.Exception));
                        }
                        else if (resp.Exception == 0x23)
                        {
                            throw new Exception("Flash failure, exception: 0x" + InfraStructureUtility.Utility.ToBHex(resp.Exception));
                        }
                        else
                        {
                            throw new Exception("Base station response exception: 0x" + InfraStructureUtility.Utility.ToBHex(resp.Exception));
                        }
                    }
                }
                catch (Exception ex)
                {
                    mBasestation.CommandQueue.Timeout = 5000;
                    mException = ex;
                    Cancel();
                    break;
                }

                // Advances only after a frame was acknowledged, so after a failure bytesSent shows
                // what the device accepted.
                bytesSent = bytesSent + ia.Length;
            }

            // The 99 percent message is skipped on cancel or failure, leaving the last partial
            // progress shown.
            if (!mCancelled)
            {
                if (ImageType == eBSE32ImageType.KERNEL)
                    mWorker.ReportProgress(99, "Kernel download complete");
                else
                    mWorker.ReportProgress(99, "Ramdisk download complete");
            }
        }

        /// <summary>
        /// Sends command 0x22 with no data and a 5-second timeout; it reports 100 before sending
        /// and 99 after the one-second pause that follows success.
        /// </summary>
        void SwitchEnvE32()
        {
            CommPackets.BSRequestFrame req = new CommPackets.BSRequestFrame();

            mWorker.ReportProgress(100, "Switching environment");
            req.Command = 0x22;
            mBasestation.CommandQueue.Timeout = 5000;

            try
            {
                byte cmdException = 0;
                CommPackets.BSResponseFrame resp = Common.mInfra.mBasestation.Commands.SendCommand(req, ref cmdException);

                // 0x24 and 0x25 are given their own messages; any other nonzero code gets the
                // generic one.
                if (resp.Exception != 0)
                {
                    if (resp.Exception == 0x24)
                    {
                        throw new Exception("Protocol error, exception: 0x" + InfraStructureUtility.Utility.ToBHex(resp.Exception));
                    }
                    else if (resp.Exception == 0x25)
                    {
                        throw new Exception("Flash failure, exception: 0x" + InfraStructureUtility.Utility.ToBHex(resp.Exception));
                    }
                    else
                    {
                        throw new Exception("Base station response exception: 0x" + InfraStructureUtility.Utility.ToBHex(resp.Exception));
                    }
                }
            }
            catch (Exception ex)
            {
                mException = ex;
                Cancel();
                return;
            }

            if (!mCancelled)
            {
                Thread.Sleep(1000);
                mWorker.ReportProgress(99, "Switch OK");
            }

        }

        /// <summary>
        /// Writes the image in chunks at increasing offsets. For 300 bytes with BSE3, total is 299:
        /// 128 at 0, 128 at 128, then 256 + 127 &gt;= 299 gives 44 at 256, and pos 300 ends the
        /// loop. An empty image skips the loop and reports complete.
        /// </summary>
        void UpgradeHex()
        {
            int pos = 0;
            int total = mFw.Length - 1;
            while (pos <= total)
            {
                byte[] packet;
                if ((pos + mPacketSize) < total)
                {
                    packet = new byte[mPacketSize + 1];
                }
                else
                {
                    packet = new byte[total - pos + 1];
                }

                // The start offset pos is also the memory address given to WriteMem, so the chunks
                // land contiguously on the device.
                Array.ConstrainedCopy(mFw, pos, packet, 0, packet.Length);

                try
                {

                    // BSE3 and BSE32L write into base station memory; TRX50 writes through the
                    // transceivers.
                    if (mTarget == eTarget.BSE3 | mTarget == eTarget.BSE32L)
                    {
                        mBasestation.Commands.WriteMem(InfraStructureCmdRsp.BS_MEMTYPE.MEM_FWUPGRADE, pos, packet.Length, packet);
                    }
                    else
                    {
                        mBasestation.Transceivers.Commands.WriteMem(InfraStructureCmdRsp.TRX_MEM_TYPE.TRX_MEM_FWUPGRADE, pos, packet);
                    }

                    // Reported after the chunk is written, e.g. pos 128 of 299 gives 128 / 299 *
                    // 100 - 1, which rounds to 42.
                    int progress = (int)(Math.Round((pos / (double)total) * 100.0 - 1));
                    if (progress < 0)
                    {
                        progress = 0;
                    }
                    mWorker.ReportProgress(progress);

                    //If the user has canceled the operation, exit the loop
                    if ((mWorker.CancellationPending == true))
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    mException = ex;
                    Cancel();
                    break;
                }

                pos = pos + packet.Length;
            }

            // Only a Cancel call sets mCancelled, so stopping through a pending cancel without it
            // still reaches the complete branch.
            if (mCancelled)
            {
                mWorker.ReportProgress(0, "Download cancelled");
            }
            else
            {
                Thread.Sleep(1000);
                mWorker.ReportProgress(99, "Download complete");
            }

        }

        /// <summary>
        /// BackgroundWorker raises this through the synchronization context of the thread that
        /// started it, which is why controls are updated here. A percentage-only report carries no
        /// state, msg is null and only the progress bar moves.
        /// </summary>
        void ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Update the progressbar and any other related controls   
            DateTime dt = DateTime.Now;
            // Long time string plus a three-digit millisecond part, e.g. 5 ms becomes ".005".
            string ts = dt.ToLongTimeString() + "." + dt.Millisecond.ToString("000");
            string msg = Conversions.ToString(e.UserState);
            Common.SetProgressValue(e.ProgressPercentage, 100);

            if (msg != null)
            {
                ListViewItem lvitem = new ListViewItem(ts);
                lvitem.SubItems.Add(msg);
                RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Add(lvitem);
                RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.EnsureVisible(RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Items.Count - 1);
                RENRIREN.My.MyProject.Forms.frmMain.lvFwUpgrade.Update();
            }
        }

        /// <summary>
        /// Exception wins over cancellation, and cancellation over success; the last argument is
        /// always false.
        /// </summary>
        void RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Backgroundworker has completed, update any controls and such
            if (mException != null)
            {
                modFW.FwUpgradeCompleted(Common.Test_Status.EXCEPTION, mException.Message, false);
            }
            else if (mCancelled)
            {
                modFW.FwUpgradeCompleted(Common.Test_Status.CANCELLED, "", false);
            }
            else
            {
                modFW.FwUpgradeCompleted(Common.Test_Status.OK, "", false);
            }
        }

        /// <summary>
        /// Called from the UI and from the worker's own error paths; mWorker must already exist, so
        /// it works only after Run has started the worker.
        /// </summary>
        public void Cancel()
        {
            mCancelled = true;
            mWorker.CancelAsync();
        }

    }

}
