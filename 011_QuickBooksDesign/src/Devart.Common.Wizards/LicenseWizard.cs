/*
 * Writes licence files for a project and adds them to it. FixWizard fills the wizard's fields from
 * a row of licence check results and runs the pages. Only on OK does it add licenses.licx as an
 * embedded resource and an existing licenses.config, then rebuild if asked. Execute rewrites both
 * files from the same fields.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devart.Common.Addin;
using Devart.Common.Design.WizardBase;
using EnvDTE;

namespace Devart.Common.Wizards
{
	// Writes the licence information of a project: the provider's line in licenses.licx, and for a library the executables in licenses.config.
	internal class LicenseWizard : Wizard
	{
		public string DocumentName;
		public Type LicenseType;
		public string Provider;
		public int Licensing;
		public ArrayList AllowedApplications = new ArrayList();
		public string LicensesConfig;

		public void Execute()
		{
			string line = LicenseType.FullName + ", " + LicenseType.Assembly.FullName;
			string[] lines = File.Exists(DocumentName) ? File.ReadAllLines(DocumentName) : new string[0];
			// Drops every line that starts with this type's name (leading spaces ignored) and
			// appends one fresh line, so repeated runs keep a single entry; a missing file is
			// created.
			File.WriteAllLines(DocumentName, lines.Where(l => !l.Trim().StartsWith(LicenseType.FullName + ",")).Concat(new[] { line }).ToArray());
			if ((Licensing == 2 || Licensing == 3) && AllowedApplications.Count > 0)
			{
				string[] allowed = File.Exists(LicensesConfig) ? File.ReadAllLines(LicensesConfig) : new string[0];
				// Merges existing lines with bare file names of the allowed executables, dropping
				// blanks and case-insensitive duplicates, first kept: existing "app.exe" plus
				// "C:\bin\App.exe" stays "app.exe".
				File.WriteAllLines(LicensesConfig, allowed.Concat(AllowedApplications.Cast<object>().Select(a => Path.GetFileName(a.ToString())))
					.Where(a => a.Trim().Length > 0).Distinct(StringComparer.OrdinalIgnoreCase).ToArray());
			}
		}
	}

	// Fixes a result of the licence information dialog: runs the wizard on the result's project and adds the files to it.
	internal class FixWizard : LicenseWizard
	{
		public bool Rebuild;

		public void Fix(DataRow result, Type contextType)
		{
			Project project = (Project)result["Project"];
			string directory = Path.GetDirectoryName(project.FullName);
			// When the row's File is not a string, for example DBNull, licenses.licx in the
			// project folder is used.
			DocumentName = result["File"] as string ?? Path.Combine(directory, "licenses.licx");
			LicensesConfig = Path.Combine(Path.GetDirectoryName(DocumentName), "licenses.config");
			LicenseType = contextType;
			Provider = contextType.Assembly.GetName().Name;
			Licensing = (int)result["Action"];
			// A null list from the checker counts as empty.
			AllowedApplications.AddRange(LicenseChecker.Instance.GetLicensedApplications(DocumentName) ?? new string[0]);
			AddPage(new WelcomePage(this));
			// The executables page appears only for the same two Licensing values under which
			// Execute writes licenses.config.
			if (Licensing == 2 || Licensing == 3)
				AddPage(new ExecutablesPage(this));
			AddPage(new SummaryPage(this));
			AddPage(new LicenseFinishPage(this));
			using (LicenseWizardForm form = new LicenseWizardForm())
				if (Run(form) != DialogResult.OK)
					return;
			AddToProject(project, DocumentName, true);
			if (File.Exists(LicensesConfig))
				AddToProject(project, LicensesConfig, false);
			if (Rebuild)
				project.DTE.Solution.SolutionBuild.BuildProject(project.ConfigurationManager.ActiveConfiguration.ConfigurationName, project.UniqueName, true);
		}

		private static void AddToProject(Project project, string fileName, bool embedded)
		{
			// An item already in the project with the same file name is reused, so the file is not
			// added twice.
			ProjectItem item = ProjectHelper.GetProjectItems(project, Path.GetFileName(fileName)).FirstOrDefault() ?? project.ProjectItems.AddFromFile(fileName);
			if (embedded)
				item.Properties.Item("BuildAction").Value = 3; // Embedded Resource
		}
	}

	internal static class LicenseAddFile
	{
		// An executable chosen by the user, or null.
		public static string GetFileName(Control owner)
		{
			using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Executable files (*.exe)|*.exe|All files (*.*)|*.*", Title = "Add Executable" })
				return dialog.ShowDialog(owner) == DialogResult.OK ? dialog.FileName : null;
		}
	}
}
