/*
 * Initializes the package's add-in services once, on the first application-activation broadcast
 * that arrives after the package can supply a DTE object. A flag is checked both before and inside
 * a lock, so concurrent broadcasts cannot initialize twice.
 */
using System;
using Devart.Common.Addin;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace Devart.Common.Vs
{
	internal class DteReadyListener : IVsBroadcastMessageEvents
	{
		public DteReadyListener(AddinPackageBase package)
		{
			m_pkg = package;
		}

		public int OnBroadcastMessage(uint msg, IntPtr wParam, IntPtr lParam)
		{
			if (!m_broadCastMsgHandled && (msg == WM_ACTIVATEAPP))
			{
				System.IServiceProvider serviceProvider = m_pkg;
				if (serviceProvider != null && serviceProvider.GetService(typeof(DTE)) is DTE)
				{
					lock (syncRoot)
					{
						// Checked again under the lock because another thread may have set the
						// flag after the first check.
						if (!m_broadCastMsgHandled)
						{
							m_broadCastMsgHandled = true;
							m_pkg.InitializeAddinServices();
						}
					}
				}
			}

			return VSConstants.S_OK;
		}

		#region private

		private AddinPackageBase m_pkg;
		private bool m_broadCastMsgHandled;

		private const int WM_ACTIVATEAPP = 0x001C;
		private readonly object syncRoot = new object();

		#endregion
	}
}
