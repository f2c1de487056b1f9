// Stand-in for TaskbarManager of the Windows API Code Pack (Microsoft.WindowsAPICodePack.Shell),
// which no served package provides. It reports no taskbar support off Windows 7 and later, and
// shows no taskbar progress anywhere.
using System;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
	public enum TaskbarProgressBarState
	{
		NoProgress
	}

	public class TaskbarManager
	{
		private static readonly TaskbarManager instance = new TaskbarManager();

		public static TaskbarManager Instance
		{
			get { return instance; }
		}

		public static bool IsPlatformSupported
		{
			get { return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1); }
		}

		public void SetProgressValue(int currentValue, int maximumValue)
		{
		}

		public void SetProgressState(TaskbarProgressBarState state)
		{
		}
	}
}
