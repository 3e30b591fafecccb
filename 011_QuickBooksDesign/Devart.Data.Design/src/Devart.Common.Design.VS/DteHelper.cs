using System;
using EnvDTE;

namespace Devart.Common.Design.VS
{
	// Visual Studio's side of a designer: the project of the document being designed (null outside Visual Studio).
	public static class DteHelper
	{
		public static Project GetProject(IServiceProvider provider)
		{
			ProjectItem item = provider == null ? null : provider.GetService(typeof(ProjectItem)) as ProjectItem;
			return item == null ? null : item.ContainingProject;
		}
	}
}
