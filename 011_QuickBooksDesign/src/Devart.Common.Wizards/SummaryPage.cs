/*
 * Builds a read-only text summary of what LicenseWizard is about to do. It draws on the wizard's
 * DocumentName, LicenseType, Provider, Licensing, AllowedApplications and LicensesConfig, and
 * rebuilds it each time the page is entered moving forward. Like ExecutablesPage, it relabels Next
 * as "Execute" when LicenseFinishPage follows. Leaving forward to that page calls Execute, and
 * going back restores "Next >".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

using Devart.Common.Design.WizardBase;
using Devart.Common.Design;

namespace Devart.Common.Wizards
{
	internal class SummaryPage : InteriorPage
	{
		public SummaryPage(Wizard wizard)
			: base(wizard)
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#region Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.TextBox textBoxSummary;

		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.textBoxSummary = new System.Windows.Forms.TextBox();
			this.pnHeader.SuspendLayout();
			this.pnPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnHeader
			// 
			this.pnHeader.Controls.AddRange(new System.Windows.Forms.Control[] {
																														 this.pictureBox1});
			// 
			// pnPage
			// 
			this.pnPage.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.textBoxSummary});
			// 
			// lbHeaderTitle
			// 
			this.lbHeaderTitle.Size = new System.Drawing.Size(442, 14);
			this.lbHeaderTitle.Text = "The wizard has all needed information to create license resource for the project";
			// 
			// lbHeaderSubtitle
			// 
			this.lbHeaderSubtitle.Text = "Please look at the summary information and confirm creating license files";
			// 
			// pictureBox1
			// 
			this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
			this.pictureBox1.Location = new System.Drawing.Point(403, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabIndex = 3;
			this.pictureBox1.TabStop = false;
			// 
			// textBoxSummary
			// 
			this.textBoxSummary.Location = new System.Drawing.Point(24, 16);
			this.textBoxSummary.Multiline = true;
			this.textBoxSummary.Name = "textBoxSummary";
			this.textBoxSummary.ReadOnly = true;
			this.textBoxSummary.Size = new System.Drawing.Size(440, 208);
			this.textBoxSummary.TabIndex = 16;
			this.textBoxSummary.Text = "textBox1";
			// 
			// SummaryPage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.pnPage,
																					this.pnHeader});
			this.Name = "LicenseWizStep1Page";
			this.pnHeader.ResumeLayout(false);
			this.pnPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected override bool OnActivate(bool forward)
		{
			if(this.Wizard.Next(this).GetType() == typeof(LicenseFinishPage))
				this.Wizard.ButtonNext.Text = "Execute";

			// On backward arrival the text from the last forward visit is kept unchanged.
			if (forward)
			{
				StringBuilder sb = new StringBuilder();

				// licenses.licx
				string fileName = ((LicenseWizard)Wizard).DocumentName;
				// A null or missing licenses.licx path is reported as a file to be created. The
				// "to file" line below covers the opposite case, so exactly one of the two ever
				// appears.
				if (fileName == null || !File.Exists(fileName))
				{
					sb.Append("Create new licenses.licx in directory\r\n    ");
					sb.Append(fileName);
					sb.Append("\r\n");
					sb.Append("\r\n");
				}

				Type licAttr = ((LicenseWizard)Wizard).LicenseType;
				// The license entry is the type's full name, a comma, then its assembly's full
				// name.
				sb.Append(string.Format("Add {0} license information to licenses.licx\r\n    ", ((LicenseWizard)Wizard).Provider));
				sb.Append(licAttr.FullName);
				sb.Append(", ");
				sb.Append(licAttr.Assembly.FullName);
				sb.Append("\r\n");

				if (fileName != null && File.Exists(fileName))
				{
					sb.Append("to file:\r\n    ");
					sb.Append(fileName);
					sb.Append("\r\n");
				}
				sb.Append("\r\n");

				// licenses.config
				if (((LicenseWizard)Wizard).Licensing == 2 || ((LicenseWizard)Wizard).Licensing == 3)
				{
					// This is reached only when Licensing is 2 or 3. An empty list adds no
					// licenses.config section at all, not even the create notice.
					ArrayList list = ((LicenseWizard)Wizard).AllowedApplications;
					if (list.Count > 0)
					{
						string config = ((LicenseWizard)Wizard).LicensesConfig;
						// Same create-or-append split as for licenses.licx: one of this block and
						// the "to file" block at the end is written.
						if (config == null || !File.Exists(config))
						{
							sb.Append("Create new licenses.config in directory\r\n    ");
							sb.Append(config);
							sb.Append("\r\n");
							sb.Append("\r\n");
						}

						sb.Append("Add permission to use the class library with the following executable files:\r\n");
						for (int i = 0; i < list.Count; i++)
						{
							sb.Append("    ");
							// Each entry is shown through ToString, indented four spaces, one per
							// line.
							sb.Append(list[i].ToString());
							sb.Append("\r\n");
						}

						if (config != null && File.Exists(config))
						{
							sb.Append("to file:\r\n    ");
							sb.Append(config);
							sb.Append("\r\n");
						}
						sb.Append("\r\n");
					}
				}
				// The built text replaces the designer placeholder "textBox1".
				this.textBoxSummary.Text = sb.ToString();
			}
			return base.OnActivate(forward);
		}

		protected override bool OnDeactivate(bool forward)
		{
			// Execute runs only on forward departure toward the finish page, so going back never
			// triggers it.
			if (this.Wizard.Next(this).GetType() == typeof(LicenseFinishPage))
			{
                if (!forward)
                    this.Wizard.ButtonNext.Text = "Next >";
                else
                    ((LicenseWizard)Wizard).Execute();
			}
			return base.OnDeactivate(forward);
		}
	}
}
