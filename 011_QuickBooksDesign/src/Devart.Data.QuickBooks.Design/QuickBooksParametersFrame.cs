/*
 * Parameter editor frame for QuickBooks commands. It shifts and renumbers the inherited controls.
 * DbType values are read and written through QuickBooksParameter casts. Only Input direction is
 * offered, the size field is enabled just for string and binary types, and the type list is sorted
 * by name.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Drawing;
using Devart.Common;
using Devart.Common.Design;
using Devart.Common.Design.VS;

namespace Devart.Data.QuickBooks.Design
{
  internal class QuickBooksParametersFrame : ParametersFrame
  {
    private System.ComponentModel.IContainer components = null;

    public QuickBooksParametersFrame()
    {
      InitializeComponent();
      // Puts the name label behind the other controls so that overlapping controls stay visible.
      lbParameterName.SendToBack();
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // lvParamName
      // 
      this.lvParamName.Size = new System.Drawing.Size(152, 220);
      // 
      // btRemove
      // 
      this.btRemove.Location = new System.Drawing.Point(88, 254);
      // 
      // btAdd
      // 
      this.btAdd.Location = new System.Drawing.Point(8, 254);
      // 
      // lbSourceVersion
      // 
      this.lbSourceVersion.TabIndex = 15;
      // 
      // lbSourceColumn
      // 
      this.lbSourceColumn.TabIndex = 13;
      // 
      // cbSourceVersion
      // 
      this.cbSourceVersion.TabIndex = 16;
      // 
      // cbSourceColumn
      // 
      this.cbSourceColumn.TabIndex = 14;
      // 
      // lbSize
      // 
      this.lbSize.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)));
      this.lbSize.Location = new System.Drawing.Point(152, 111);
      // 
      // edSize
      // 
      this.edSize.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      // 
      // cbNull
      // 
      this.cbNull.Location = new System.Drawing.Point(8, 115);
      // 
      // lbValue
      // 
      this.lbValue.Location = new System.Drawing.Point(8, 61);
      // 
      // QuickBooksParametersFrame
      // 
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	this.btRemove,
																	this.btAdd,
																	this.lbParameterName,
																	this.lvParamName,
																	this.panel1});
      this.Name = "QuickBooksParametersFrame";
      this.Size = new System.Drawing.Size(481, 288);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Each parameter of Command is cast to QuickBooksParameter, so another parameter type throws
    /// InvalidCastException.
    /// </summary>
    protected override Enum GetDbTypeValue(int index) {
      return ((QuickBooksParameter) Command.Parameters[index]).DbType;
    }

    protected override void SetDbTypeValue(int index, Enum value) {
      ((QuickBooksParameter) Command.Parameters[index]).DbType = (DbType) value;
    }

    /// <summary>
    /// Input is the only direction listed.
    /// </summary>
    protected override Array GetDirections() {
      return new object[] {
        ParameterDirection.Input
      };
    }

    /// <summary>
    /// Size is enabled only for String, AnsiString, AnsiStringFixedLength, StringFixedLength and
    /// Binary; Int32, for example, disables both label and box.
    /// </summary>
    protected override void EnableControlsForDbType(Enum dbType) {
      DbType type = (DbType) dbType;
      lbSize.Enabled = ((type == DbType.String) || (type == DbType.AnsiString) || 
        (type == DbType.AnsiStringFixedLength) || (type == DbType.StringFixedLength) ||
        (type == DbType.Binary));
      edSize.Enabled = lbSize.Enabled;
    }

    protected override void SelectedParameterChanged(int index) {
      base.SelectedParameterChanged(index);

      // loadingParam is set while the selected parameter is read and cleared in finally, even if
      // the cast throws.
      loadingParam = true;
      try {
        DbType dbType = ((QuickBooksParameter)this[index]).DbType;
        QuickBooksParameter param = (QuickBooksParameter) this[index];
      }
      finally {
        loadingParam = false;
      }
    }

    /// <summary>
    /// Orders DbType values by name rather than by number. The names are sorted, then each one is
    /// parsed back, giving AnsiString, AnsiStringFixedLength, Binary, Boolean and so on.
    /// </summary>
    protected override Array GetEnumValues() {
      string[] names = Enum.GetNames(typeof(DbType));
      Array.Sort(names);

      DbType[] values = new DbType[names.Length];
      for (int i = 0; i < names.Length; i++)
        values[i] = (DbType) Enum.Parse(typeof(DbType), names[i]);

      return values;
    }
  }
}
