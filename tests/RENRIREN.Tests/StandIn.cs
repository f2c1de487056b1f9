using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace RENRIREN.Tests
{
	// Tests that drive the program's shared state (Common, the default frmMain) run one at a time.
	[CollectionDefinition("Program", DisableParallelization = true)]
	public class ProgramCollection
	{
	}

	/// <summary>
	/// Starts stubs/BaseStation on a loopback address of its own and ends it on Dispose.
	/// Lines holds what the stand-in printed, one line per request it answered.
	/// </summary>
	public sealed class StandIn : IDisposable
	{
		static int sNext = 10;
		readonly Process mProcess;
		public readonly string Address;
		public readonly List<string> Lines = new List<string>();

		public StandIn(string options = "")
		{
			// The process id keeps test runs that go on at the same time apart.
			int pid = Process.GetCurrentProcess().Id;
			Address = "127." + (pid >> 8 & 255) + "." + (pid & 255) + "." + Interlocked.Increment(ref sNext);
			string dir = AppDomain.CurrentDomain.BaseDirectory;
			while (!Directory.Exists(Path.Combine(dir, "stubs")))
				dir = Path.GetDirectoryName(dir);
			var info = new ProcessStartInfo("mono", Path.Combine(dir, "stubs/BaseStation/bin/Debug/net48/BaseStation.exe") + " --address " + Address + " " + options) {
				UseShellExecute = false,
				RedirectStandardOutput = true
			};
			mProcess = Process.Start(info);
			mProcess.OutputDataReceived += (s, e) => { if (e.Data != null) lock (Lines) Lines.Add(e.Data); };
			mProcess.BeginOutputReadLine();
			for (int i = 0; i < 100; i++) {
				try {
					using (new TcpClient(Address, 950))
						return;
				} catch (SocketException) {
					Thread.Sleep(100);
				}
			}
			throw new Exception("The stand-in did not start on " + Address);
		}

		/// <summary>True when a line the stand-in printed contains the text.</summary>
		public bool Printed(string text)
		{
			lock (Lines)
				return Lines.Exists(l => l.Contains(text));
		}

		public void Dispose()
		{
			if (!mProcess.HasExited)
				mProcess.Kill();
			mProcess.Dispose();
		}
	}
}
