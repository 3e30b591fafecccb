/*
 * Registers itself as a priority command target when constructed, so it sees shell commands before
 * their usual handlers. It raises the static Refreshing event for the standard Refresh command.
 * Dispose unregisters it with the cookie the shell returned.
 */
using System;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.Common.Vs.DDEX
{
	// Watches Visual Studio's Refresh command (Server Explorer's Refresh button): the open DDEX connections then reopen,
	// so that they read the schema anew. The command itself goes on to Visual Studio.
	internal sealed class RefreshHook : IOleCommandTarget, IDisposable
	{
		/// <summary>
		/// Static, so connections subscribe without holding a reference to any hook instance.
		/// </summary>
		public static event EventHandler Refreshing;

		private IVsRegisterPriorityCommandTarget register;
		/// <summary>
		/// Meaningful only while register is non-null.
		/// </summary>
		private uint cookie;

		public RefreshHook(System.IServiceProvider serviceProvider)
		{
			ThreadHelper.ThrowIfNotOnUIThread();
			register = serviceProvider.GetService(typeof(SVsRegisterPriorityCommandTarget)) as IVsRegisterPriorityCommandTarget;
			if (register != null)
				register.RegisterPriorityCommandTarget(0, this, out cookie);
		}

		public int QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
		{
			// Reporting every command as unsupported leaves command status to the shell's other
			// targets.
			return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
		}

		public int Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
		{
			if (pguidCmdGroup == VSConstants.GUID_VSStandardCommandSet97 && nCmdID == (uint)VSConstants.VSStd97CmdID.Refresh)
			{
				// Copied to a local so a handler removed between the check and the call cannot
				// leave a null delegate.
				EventHandler handler = Refreshing;
				if (handler != null)
					handler(this, EventArgs.Empty);
			}
			// Unsupported even for Refresh, so the shell goes on to run the command normally.
			return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
		}

		public void Dispose()
		{
			if (register != null)
			{
				register.UnregisterPriorityCommandTarget(cookie);
				// Cleared so a second Dispose does nothing.
				register = null;
			}
		}
	}
}
