using System;
using Devart.Data.QuickBooks;
using EnvDTE;

namespace Devart.Data.Linq.Vs
{
	// The build-time licence check: before each build Visual Studio runs it, and the build's Output pane tells when no
	// dotConnect for QuickBooks licence validates.
	internal static class BuildEventsExt
	{
		public static _dispBuildEvents_OnBuildBeginEventHandler CompileCheck(_DTE application)
		{
			return delegate(vsBuildScope scope, vsBuildAction action)
			{
				if (action == vsBuildAction.vsBuildActionClean)
					return;
				try
				{
					Licensing.LicenseValidator.Check(1);
				}
				catch (QuickBooksException e)
				{
					Microsoft.VisualStudio.Shell.ThreadHelper.ThrowIfNotOnUIThread();
					OutputWindow output = (OutputWindow)application.Windows.Item(Constants.vsWindowKindOutput).Object;
					OutputWindowPane pane = output.OutputWindowPanes.Item("Build");
					pane.OutputString("dotConnect for QuickBooks: " + e.Message + System.Environment.NewLine);
				}
			};
		}
	}
}
