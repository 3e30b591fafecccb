/*
 * The wizard's opening page: a StartEndPage with three fixed labels (a bold welcome title, a
 * one-line description and "Click Next to continue.") and a title picture. The picture is loaded
 * in the constructor from the resource keyed "LicensingWizardTitle".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.Common.Design.WizardBase;
using System.Resources;
using Devart.Common.Design;

namespace Devart.Common.Wizards
{
	internal class WelcomePage : StartEndPage
	{
		public WelcomePage(Wizard wizard)
			: base(wizard)
		{
			InitializeComponent();
			// This runs after InitializeComponent so that pbImage exists before the image is
			// assigned.
			pbImage.Image = ((System.Drawing.Image)(resources.GetObject("LicensingWizardTitle")));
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
        internal System.Windows.Forms.Label welcomeLabel;
		private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;

		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
            this.welcomeLabel = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.pnPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnPage
            // 
            this.pnPage.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.label3,
                                                                                 this.welcomeLabel,
                                                                                 this.label2});
            // 
            // welcomeLabel
            // 
            this.welcomeLabel.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.welcomeLabel.Location = new System.Drawing.Point(184, 24);
            this.welcomeLabel.Name = "lbWelcome";
            this.welcomeLabel.Size = new System.Drawing.Size(288, 65);
            this.welcomeLabel.TabIndex = 5;
            this.welcomeLabel.Text = "Welcome to License Wizard";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(184, 98);
            this.label2.Name = "lbDescription";
            this.label2.Size = new System.Drawing.Size(288, 32);
            this.label2.TabIndex = 6;
            this.label2.Text = "This wizard will include license information into your project.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.label3.Location = new System.Drawing.Point(188, 288);
            this.label3.Name = "label1";
            this.label3.Size = new System.Drawing.Size(117, 14);
            this.label3.TabIndex = 7;
            this.label3.Text = "Click Next to continue.";
            // 
            // WelcomePage
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.pnPage});
            this.Name = "LicenseWizWelcomePage";
            this.pnPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
	}
}
