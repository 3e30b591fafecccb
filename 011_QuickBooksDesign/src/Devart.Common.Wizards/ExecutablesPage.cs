/*
 * A wizard page that keeps an editable list of executable file names and hands it to the
 * LicenseWizard when the user moves forward. Add asks LicenseAddFile.GetFileName for a name and
 * refuses one already listed, and Remove drops the selected entry. When the following page is
 * LicenseFinishPage, arriving relabels Next as "Execute". Leaving forward then copies the list
 * into AllowedApplications and runs Execute, while leaving backward restores "Next >".
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Devart.Common.Design.WizardBase;
  

namespace Devart.Common.Wizards
{
    internal class ExecutablesPage : InteriorPage
    {
        public ExecutablesPage(Wizard wizard)
            : base(wizard)
        {
            InitializeComponent();

            // This must follow InitializeComponent, which sets the subtitle template containing
            // {0} that Provider fills in.
            this.lbHeaderSubtitle.Text = string.Format(this.lbHeaderSubtitle.Text, ((LicenseWizard)Wizard).Provider); 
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

        protected override bool OnDeactivate(bool forward)
        {
            if (forward)
            {
                LicenseWizard wiz = (LicenseWizard)this.Wizard;
                // Clearing first makes AllowedApplications mirror the list exactly, so leaving
                // forward several times never stacks duplicate entries.
                wiz.AllowedApplications.Clear();
                for (int i = 0; i < this.ExecutablesList.Items.Count; i++)
                    wiz.AllowedApplications.Add(this.ExecutablesList.Items[i]);
            }

            // The copy above runs before this, so Execute sees the list as currently edited.
            if (this.Wizard.Next(this).GetType() == typeof(LicenseFinishPage))
            {
                if (!forward)
                    this.Wizard.ButtonNext.Text = "Next >";
                else
                    ((LicenseWizard)Wizard).Execute();
            }
            return base.OnDeactivate(forward);
        }

        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        public System.Windows.Forms.ListBox ExecutablesList;
        public System.Windows.Forms.Label ExecutablesLabel;
        /// <summary>
        /// ToString joins with a dot only when a namespace is present, e.g. "A.B" and "C" give
        /// "A.B.C", while a null or empty namespace yields just "C".
        /// </summary>
        private struct QualifiedTypeName
        {
            public string NamespaceName;
            public string TypeName;

            public override string ToString()
            {
                if (NamespaceName == null || NamespaceName == "")
                    return TypeName;
                return NamespaceName + '.' + TypeName;
            }
        }

        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.ExecutablesList = new System.Windows.Forms.ListBox();
            this.ExecutablesLabel = new System.Windows.Forms.Label();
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
                                                                                 this.button5,
                                                                                 this.button4,
                                                                                 this.ExecutablesList,
                                                                                 this.ExecutablesLabel});
            // 
            // lbHeaderTitle
            // 
            this.lbHeaderTitle.Size = new System.Drawing.Size(376, 14);
            this.lbHeaderTitle.Text = "Specify which executables are allowed to use the class library";
            // 
            // lbHeaderSubtitle
            // 
            this.lbHeaderSubtitle.Text = "Specify the names of executable files which can use the class library. These appli" +
                "cations can have no {0} license information inside.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.pictureBox1.Location = new System.Drawing.Point(404, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(280, 88);
            this.button5.Name = "button5";
            this.button5.TabIndex = 16;
            this.button5.Text = "Remove";
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(280, 56);
            this.button4.Name = "button4";
            this.button4.TabIndex = 15;
            this.button4.Text = "Add";
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // ExecutablesList
            // 
            this.ExecutablesList.Items.AddRange(new object[] {
                                                                         "hdhdhd.exe"});
            this.ExecutablesList.Location = new System.Drawing.Point(56, 56);
            this.ExecutablesList.Name = "listLicensesConfigAdded";
            this.ExecutablesList.Size = new System.Drawing.Size(220, 160);
            this.ExecutablesList.TabIndex = 14;
            // 
            // ExecutablesLabel
            // 
            this.ExecutablesLabel.AutoSize = true;
            this.ExecutablesLabel.Location = new System.Drawing.Point(32, 32);
            this.ExecutablesLabel.Name = "lbLicensesConfigAdded";
            this.ExecutablesLabel.Size = new System.Drawing.Size(320, 13);
            this.ExecutablesLabel.TabIndex = 11;
            this.ExecutablesLabel.Text = "The library can be used with the following executables: ";
            // 
            // ExecutablesPage
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.pnPage,
                                                                          this.pnHeader});
            this.Name = "LicenseWizStep2Page";
            this.pnHeader.ResumeLayout(false);
            this.pnPage.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// This pairs with OnDeactivate, which puts the "Next &gt;" caption back when the user goes
        /// backward.
        /// </summary>
        protected override bool OnActivate(bool forward)
        {
            if (this.Wizard.Next(this).GetType() == typeof(LicenseFinishPage))
                this.Wizard.ButtonNext.Text = "Execute";
            return base.OnActivate(forward);
        }

        private void button4_Click(object sender, System.EventArgs e)
        {
            string fullFileName = LicenseAddFile.GetFileName(this);
            // A null name skips the add entirely.
            if (fullFileName != null)
            {
                // This catches only exact duplicates of an entry already in the list.
                if (ExecutablesList.Items.IndexOf(fullFileName) >= 0)
                {
                    MessageBox.Show("File name already in the list", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                this.ExecutablesList.Items.Add(fullFileName);
            }
        }

        private void button5_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, so the click then does nothing.
            if (this.ExecutablesList.SelectedIndex >= 0)
                this.ExecutablesList.Items.RemoveAt(this.ExecutablesList.SelectedIndex);
        }
    }
}
