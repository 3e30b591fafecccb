/*
 * Shows the closing page of the licensing wizard. It has a bold heading, notes saying License.licx
 * was changed, and a "Rebuild Application" check box. When the page is shown, the wizard's buttons
 * are switched to a single Finish action. When the page is left, the check box value is copied to
 * the owning FixWizard.
 */
namespace Devart.Common.Wizards
{
	using System;
    using System.ComponentModel;
	using Devart.Common.Design.WizardBase;
	using System.Windows.Forms;
	using System.Resources;
	using System.Drawing;

	#region LicenseFinishPage
	internal class LicenseFinishPage : StartEndPage
	{
		private CheckBox cbRebuild;
    	internal System.Windows.Forms.Label WelcomeLabel;
    	private System.Windows.Forms.Label lbFinish;
        internal System.Windows.Forms.Label CommentLabel;
    	private System.Windows.Forms.Label lbComment2;
    	private System.ComponentModel.IContainer components;

		public LicenseFinishPage(Wizard wizard):base(wizard)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
	
			// pbImage and resources come from StartEndPage. The header picture is loaded after
			// InitializeComponent, so the page controls already exist when the image is set.
			pbImage.Image = (Image)resources.GetObject("LicensingWizardTitle");
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing); 
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.WelcomeLabel = new System.Windows.Forms.Label();
            this.CommentLabel = new System.Windows.Forms.Label();
            this.lbFinish = new System.Windows.Forms.Label();
            this.lbComment2 = new System.Windows.Forms.Label();
            this.cbRebuild = new System.Windows.Forms.CheckBox();
            this.pnPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnPage
            // 
            this.pnPage.Controls.Add(this.lbComment2);
            this.pnPage.Controls.Add(this.lbFinish);
            this.pnPage.Controls.Add(this.CommentLabel);
            this.pnPage.Controls.Add(this.WelcomeLabel);
            this.pnPage.Controls.Add(this.cbRebuild);
            // 
            // WelcomeLabel
            // 
            this.WelcomeLabel.AutoSize = true;
            this.WelcomeLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.WelcomeLabel.Location = new System.Drawing.Point(184, 24);
            this.WelcomeLabel.Name = "lbWelcome";
            this.WelcomeLabel.Size = new System.Drawing.Size(274, 20);
            this.WelcomeLabel.TabIndex = 6;
            this.WelcomeLabel.Text = "Wizard finished successfully ";
            // 
            // CommentLabel
            // 
            this.CommentLabel.AutoSize = true;
            this.CommentLabel.Location = new System.Drawing.Point(184, 132);
            this.CommentLabel.Name = "lbComment";
            this.CommentLabel.Size = new System.Drawing.Size(223, 13);
            this.CommentLabel.TabIndex = 8;
            this.CommentLabel.Text = "License Wizard performed required actions.";
            // 
            // lbFinish
            // 
            this.lbFinish.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lbFinish.AutoSize = true;
            this.lbFinish.Location = new System.Drawing.Point(184, 288);
            this.lbFinish.Name = "lbFinish";
            this.lbFinish.Size = new System.Drawing.Size(170, 13);
            this.lbFinish.TabIndex = 9;
            this.lbFinish.Text = "Click \"Finish\" to close the wizard.";
            // 
            // lbComment2
            // 
            this.lbComment2.Location = new System.Drawing.Point(184, 157);
            this.lbComment2.Name = "lbComment2";
            this.lbComment2.Size = new System.Drawing.Size(288, 32);
            this.lbComment2.TabIndex = 10;
            this.lbComment2.Text = "License.licx file was modified. In order to check if license information is corre" +
                "ct please rebuild the application.";
            // 
            // cbRebuild
            // 
            this.cbRebuild.Location = new System.Drawing.Point(186, 200);
            this.cbRebuild.Name = "cbRebuild";
            this.cbRebuild.Size = new System.Drawing.Size(206, 24);
            this.cbRebuild.TabIndex = 5;
            this.cbRebuild.Text = "Rebuild Application";
            this.cbRebuild.CheckedChanged += new System.EventHandler(this.cbRebuild_CheckedChanged);
            // 
            // LicenseFinishPage
            // 
            this.Controls.Add(this.pnPage);
            this.Name = "LicenseFinishPage";
            this.pnPage.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Stores the check box state in FixWizard.Rebuild before the base handling runs. The cast
		/// throws InvalidCastException if this page is hosted by any other kind of Wizard.
		/// </summary>
		protected override bool OnDeactivate(bool forward)
		{
			((FixWizard)Wizard).Rebuild = cbRebuild.Checked;
			return base.OnDeactivate(forward);
		}
		/// <summary>
		/// On this last page, Cancel is disabled and Next is relabelled "Finish" and given focus,
		/// so pressing Enter ends the wizard.
		/// </summary>
		protected override bool OnActivate(bool forward)
		{
			Wizard.ButtonCancel.Enabled = false;
            Wizard.ButtonNext.Text = "Finish";
			Wizard.ButtonNext.Select();

			return base.OnActivate(forward);
		}

		private void cbRebuild_CheckedChanged(object sender, System.EventArgs e)
		{
		}
	}
	#endregion
}
