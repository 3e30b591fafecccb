/*
 * Defines the dialog window that hosts the licensing wizard pages. It positions the inherited
 * Back, Next and Cancel buttons along the bottom edge, makes them visible, fixes the border and
 * loads the window icon from resources.
 */
namespace Devart.Common.Wizards
{
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Security.Cryptography;
	using Devart.Common.Design.WizardBase;

	public class LicenseWizardForm : WizardForm
	{
		#region Class Data
		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Constructor/Destructor 
		public LicenseWizardForm()
		{
			// The buttons btBack, btNext and btCancel belong to WizardForm. InitializeComponent
			// only moves them and adds them to this form's controls.
			InitializeComponent();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container is only disposed on an explicit Dispose call, not from a
			// finalizer. It may stay null because InitializeComponent never assigns it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LicenseWizardForm));
            this.SuspendLayout();
            // 
            // btBack
            // 
            this.btBack.Location = new System.Drawing.Point(244, 330);
            this.btBack.Visible = true;
            // 
            // btNext
            // 
            this.btNext.Location = new System.Drawing.Point(323, 330);
            this.btNext.Visible = true;
            // 
            // btCancel
            // 
            this.btCancel.Location = new System.Drawing.Point(408, 330);
            this.btCancel.Visible = true;
            // 
            // LicenseWizardForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(490, 359);
            this.Controls.Add(this.btBack);
            this.Controls.Add(this.btNext);
            this.Controls.Add(this.btCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LicenseWizardForm";
            this.ResumeLayout(false);

        }
        #endregion
	}
}
