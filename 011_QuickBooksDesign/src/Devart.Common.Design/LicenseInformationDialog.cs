/*
 * Builds a license report for every project in the solution open in the IDE and shows it in a
 * dialog whose rows can be double-clicked to apply a fix. ShowLicenseInformation stores the
 * automation object and calls ProcessSolution. ProcessSolution checks the installed library
 * edition, walks the project tree (recursing into container projects) and routes each project by
 * output type to the application, library or web checks. Those checks read licenses.licx files,
 * *.licenses resources and the license resource inside compiled outputs. They all append rows to
 * one shared DataTable through AddResult, which drops exact repeats. The table is handed to a
 * freshly built ResultsPanel, and after any double-click fix the whole solution is processed again
 * to refresh it.
 */
#region using

using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.XPath;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

using EnvDTE;
using VSLangProj;

using Devart.Common;
using Devart.Common.Addin;
using Devart.Common.Wizards;

#endregion

namespace Devart.Common.Design
{
  /// <summary>
  /// Abstract base for the license dialog: a subclass supplies HelpTopic and the protected name
  /// fields, which this class only reads when it builds assembly names, type names and message
  /// text.
  /// </summary>
  internal abstract class LicenseInformationDialog : Form
  {
    /// <summary>
    /// Hides Form.ProductName with a plain field; it is the caption of the message boxes here and
    /// is spliced into report text.
    /// </summary>
    protected new string ProductName;
    /// <summary>
    /// Appended to the fixed namespace prefix to form the provider assembly names; ProcessSolution
    /// also adds the ".Design" and ".Vs" suffixes to it.
    /// </summary>
    protected string ProviderName;
    /// <summary>
    /// Inserted before "Connection" to form the type name that CheckCustomLicenseFile expects as
    /// the first field of a licenses.licx line.
    /// </summary>
    protected string ProviderVariant;
    /// <summary>
    /// Exact text expected after "Version=" in a licenses.licx line; any other Version value is
    /// reported.
    /// </summary>
    protected string RequiredVersion;
    /// <summary>
    /// Passed to FixWizard.Fix and, through ObjCommonInterfaceType, its assembly-qualified name
    /// goes to every LicenseReader.ReadLicenseFile call.
    /// </summary>
    protected Type ContextType;

    /// <summary>
    /// ShowHelp does nothing when this is null or empty.
    /// </summary>
    protected abstract string HelpTopic { get; }

    #region Windows Form Designer generated code

    /// <summary>
    /// Designer layout: the DataGrid is only a placeholder whose bounds the ResultsPanel later
    /// takes. Close returns DialogResult.OK and is the AcceptButton, and both the title-bar help
    /// button and F1 are wired to handlers that call ShowHelp.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnClose = new Button();
      this.dataGridView2 = new DataGrid();
      this.panel1 = new System.Windows.Forms.Panel();
      this.lbEdition = new System.Windows.Forms.Label();
      this.TitleLabel = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // btnClose
      // 
      this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnClose.Location = new System.Drawing.Point(607, 299);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 0;
      this.btnClose.Text = "Close";
      // 
      // dataGridView2
      // 
      this.dataGridView2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.dataGridView2.DataMember = "";
      this.dataGridView2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
      this.dataGridView2.Location = new System.Drawing.Point(8, 69);
      this.dataGridView2.Name = "dataGridView2";
      this.dataGridView2.Size = new System.Drawing.Size(678, 220);
      this.dataGridView2.TabIndex = 1;
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.White;
      this.panel1.Controls.Add(this.lbEdition);
      this.panel1.Controls.Add(this.TitleLabel);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(694, 63);
      this.panel1.TabIndex = 12;
      // 
      // lbEdition
      // 
      this.lbEdition.AutoSize = true;
      this.lbEdition.Font = new System.Drawing.Font("Tahoma", 10.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lbEdition.ForeColor = System.Drawing.Color.Navy;
      this.lbEdition.Location = new System.Drawing.Point(37, 38);
      this.lbEdition.Name = "lbEdition";
      this.lbEdition.Size = new System.Drawing.Size(127, 17);
      this.lbEdition.TabIndex = 4;
      this.lbEdition.Text = "License Information";
      // 
      // label1
      // 
      this.TitleLabel.AutoSize = true;
      this.TitleLabel.Font = new System.Drawing.Font("Tahoma", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.TitleLabel.ForeColor = System.Drawing.Color.Navy;
      this.TitleLabel.Location = new System.Drawing.Point(19, 12);
      this.TitleLabel.Name = "label1";
      this.TitleLabel.Size = new System.Drawing.Size(124, 23);
      this.TitleLabel.TabIndex = 3;
      this.TitleLabel.Text = "Devart .NET";
      // 
      // LicenseInformationDialog
      // 
      this.AcceptButton = btnClose;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(694, 334);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.dataGridView2);
      this.Controls.Add(btnClose);
      this.HelpButton = true;
      this.MinimumSize = new System.Drawing.Size(250, 220);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LicenseInformationDialog";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "License Information";
      this.Load += new System.EventHandler(this.LicenseInformationDialog_Load);
      this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.LicenseInformationDialog_HelpButtonClicked);
      this.HelpRequested += new System.Windows.Forms.HelpEventHandler(LicenseInformationDialog_HelpRequested);
     
      ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion

    #region Fields

    /// <summary>
    /// Compared against the upper-cased Project.Kind; a project of this kind is treated as a
    /// container, and its sub-projects are walked instead of being checked.
    /// </summary>
    private const string SolutionFolderKind = "{66A26720-8FB5-11D2-AA7E-00C04F688DDE}";

    /// <summary>
    /// Three-state result of the license checks: Undefined means nothing relevant was found to
    /// check, as opposed to something found and judged valid or invalid.
    /// </summary>
    private const int ValidityUndefined = -1;
    private const int ValidityValid = 0;
    private const int ValidityInvalid = 1;

    /// <summary>
    /// Return codes compared with LicenseChecker and LicenseReader results; any other code is
    /// turned into text by LicenseChecker.GetLicenseMessage.
    /// </summary>
    private const int LicenseOk = 0;
    private const int LicenseNotFound = 1;
    private const int LicenseNotValid = 2;
    private const int LicenseExpired = 3;

    /// <summary>
    /// Edition values are bit flags so ProcessSolution can OR them: 1 | 2 = 3 means standard and
    /// trial assemblies are mixed, and 0 means no assembly was identified.
    /// </summary>
    private const int EditionUnknown = 0;
    private const int EditionStandard = 1;
    private const int EditionTrial = 2;

    /// <summary>
    /// Set by ShowLicenseInformation; ProcessSolution and ShowHelp read it.
    /// </summary>
    private _DTE appDTE;
    /// <summary>
    /// Cached by ProcessSolution so CheckLibraryLicenseFiles can search it for projects that depend
    /// on a library.
    /// </summary>
    private Solution objSolution;

    private Button btnClose;
    private DataGrid dataGridView2;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Label lbEdition;
    protected System.Windows.Forms.Label TitleLabel;
    /// <summary>
    /// Null until the first ProcessSolution; each later run replaces it with a new panel.
    /// </summary>
    private ResultsPanel objLicenseEditor;

    #endregion

    #region Methods

    /// <summary>
    /// The DataGrid stays hidden for the life of the form; only its position and size are used, as
    /// the first bounds of the ResultsPanel.
    /// </summary>
    public LicenseInformationDialog()
    {
      InitializeComponent();
      this.ShowIcon = false;
      dataGridView2.Visible = false;
    }

    /// <summary>
    /// Swaps in a new ResultsPanel rather than refilling the old one. The first panel takes the
    /// hidden grid's bounds; later panels inherit the previous panel's bounds, so a size set by
    /// ProcessSolution carries over to the next refresh.
    /// </summary>
    private void InitLicenseEditor()
    {
      ResultsPanel objOldLicenseEditor = null;
      // The old panel must leave Controls before its replacement is added; otherwise both would
      // stay on the form.
      if (objLicenseEditor != null)
      {
        objOldLicenseEditor = objLicenseEditor;
        this.Controls.Remove(objOldLicenseEditor);
      }
      objLicenseEditor = new ResultsPanel();
      // Each new panel needs its own subscription, because this handler is what turns a
      // double-click into a fix.
      objLicenseEditor.ResultDoubleClicked += new System.EventHandler(this.ResultDoubleClicked);
      if (objOldLicenseEditor == null)
      {
        this.objLicenseEditor.Location = this.dataGridView2.Location;
        this.objLicenseEditor.Size = this.dataGridView2.Size;
      }
      else
      {
        this.objLicenseEditor.Location = objOldLicenseEditor.Location;
        this.objLicenseEditor.Size = objOldLicenseEditor.Size;
      }
      this.Controls.Add(this.objLicenseEditor);
    }

    /// <summary>
    /// Handles a double-click on a report row. The sender is cast to a Button whose Tag is the
    /// DataRow built by AddResult. The Action column picks the fix, and File and Parameter1 carry
    /// the file name and project item stored with the row. Whatever happens, the finally block
    /// reruns ProcessSolution so the report reflects the change.
    /// </summary>
    private void ResultDoubleClicked(object sender, EventArgs e)
    {
      try
      {
        DataRow row = (DataRow)((Button)sender).Tag;
        object projectObject = row["Project"];
        // Action holds the int written by AddResult. Rows added through the short AddResult
        // overload carry Value0, which matches no case below, so double-clicking them only
        // refreshes the report.
        ExecutableScope action = (ExecutableScope)(int)row["Action"];
        string line = row["File"] as string;
        object originalObject = row["Parameter1"];

        switch (action)
        {
          // These three actions hand the whole row and ContextType to FixWizard; its error is
          // shown here and does not reach the outer catch.
          case ExecutableScope.Value1:
          case ExecutableScope.Value2:
          case ExecutableScope.Value3:
            {
              try
              {
                FixWizard fixWizard = new FixWizard();
                fixWizard.Fix(row, ContextType);
              }
              catch (Exception ex)
              {
                MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
              break;
            }
          // Parameter1 holds the ProjectItem stored by CheckProjectOutput or
          // CheckCustomLicenseFile for a wrong build action. Properties is a 1-based automation
          // collection, so i runs from 1 to Count inclusive. If Parameter1 is not a ProjectItem,
          // the null access throws and the outer catch shows the message.
          case ExecutableScope.Value4:
            bool isChanged = false;
            ProjectItem projectItem = originalObject as ProjectItem;
            for (int i = 1; i <= projectItem.Properties.Count; i++)
            {
              Property property = projectItem.Properties.Item(i);
              if (property.Name == "BuildAction")
              {
                property.Value = 3; // Embedded Resource
                isChanged = true;
                break;
              }
            }
            // The message names the File column, which holds the full path stored by the check.
            if (isChanged)
              MessageBox.Show("Build Action was changed to Embedded Resource for " + line);
            else
              MessageBox.Show("Cannot change Build Action for " + line);
            break;
        }
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, ProductName);
      }
      finally
      {
        // Rebuilds the whole report even after a failed fix; an error here is shown and then
        // rethrown from the event handler.
        try
        {
          ProcessSolution();
        }
        catch (Exception ex)
        {
          MessageBox.Show(ex.Message, ProductName);
          throw;
        }
      }
    }

    /// <summary>
    /// Builds the report table in five stages: the installed library's license, the editions of the
    /// three provider assemblies, each project in the solution, a fallback row when nothing was
    /// reported, and finally a new ResultsPanel sized and centred in the form. Each call starts
    /// from an empty table, so rows never accumulate between refreshes.
    /// </summary>
    private void ProcessSolution()
    {
      // Columns match what AddResult writes and ResultDoubleClicked reads: Type and Action hold
      // enum values as int, Project and Parameter1 hold automation objects or DBNull, and File
      // holds a path or DBNull.
      DataTable results = new DataTable();
      results.Columns.Add("Type", typeof(int));
      results.Columns.Add("Description", typeof(string));
      results.Columns.Add("Project", typeof(object));
      results.Columns.Add("File", typeof(string));
      results.Columns.Add("Action", typeof(int));
      results.Columns.Add("Parameter1", typeof(object));

      string strDevartLicense;
      string strVSReferenceString;
      // LicenseOk adds no row. The three known failure codes get fixed texts, and any other code
      // is turned into text by GetLicenseMessage using the reference string the check returned.
      int result = LicenseChecker.Instance.CheckLibraryEdition(out strDevartLicense, out strVSReferenceString);
      switch (result)
      {
        case LicenseOk:
          break;
        case LicenseNotFound:
          AddResult(results, null, LicenseFileKind.Value2, ProductName + " is not installed or installed not correctly.");
          break;
        case LicenseNotValid:
          AddResult(results, null, LicenseFileKind.Value2, ProductName + " is installed not correctly.");
          break;
        case LicenseExpired:
          AddResult(results, null, LicenseFileKind.Value2, "Sorry, your trial period has expired.\r\n" +
            "To order registered version please visit Devart site");
          break;
        default:
          AddResult(results, null, LicenseFileKind.Value2, LicenseChecker.Instance.GetLicenseMessage(result, strVSReferenceString));
          break;
      }
      // Main, Design and Vs assemblies of the provider, in that order; the assembly and edition
      // arrays below use the same indexes.
      string[] assembly_names = new string[] { "Devart.Data." + ProviderName, "Devart.Data." + ProviderName + ".Design", "Devart.Data." + ProviderName + ".Vs" };
      Assembly[] assemblies = new Assembly[assembly_names.Length];

      for (int i = 0; i < assembly_names.Length; i++)
      {
        // Tries LoadWithPartialName first and falls back to AppDomain.Load when it returns null. A
        // throw from either call leaves the slot null, which GetAssemblyEdition reports as
        // unknown.
        try
        {
          assemblies[i] = Assembly.LoadWithPartialName(assembly_names[i]);
          if (assemblies[i] == null)
            assemblies[i] = AppDomain.CurrentDomain.Load(assembly_names[i]);
        }
        catch
        {
          continue;
        }
      }

      int[] edition = new int[assembly_names.Length];

      // ORs the per-assembly editions. Example: main is standard (1), Design is trial (2) and Vs
      // is not loaded (0), giving 1 | 2 | 0 = 3, which triggers the incompatibility row below. If
      // all three are 0, the combined value is 0 and the unknown row is added instead.
      int iCombEdition = 0;
      for (int i = 0; i < assembly_names.Length; i++)
      {
        edition[i] = GetAssemblyEdition(assemblies[i]);
        iCombEdition |= edition[i];
      }

      if (iCombEdition == (EditionStandard | EditionTrial))
      {
        // Lists every loaded assembly with its configuration text, or "unknown" when it has no
        // AssemblyConfiguration attribute.
        string strAsms = "";
        for (int i = 0; i < assembly_names.Length; i++)
        {
          Assembly asm = assemblies[i];
          if (asm != null)
            strAsms += (strAsms != "" ? ", " : "") + asm.GetName().Name + ": " + (GetAssemblyEditionName(assemblies[i]) == "" ? "unknown" : GetAssemblyEditionName(asm));
        }
        AddResult(results, null, LicenseFileKind.Value2, "Incompatible " + ProductName + " assemblies are loaded :" + strAsms);
      }
      if (iCombEdition == EditionUnknown)
      {
        // Reached only when every slot is unknown, so every assembly name goes into the list.
        string strAsms = "";
        for (int i = 0; i < assembly_names.Length; i++)
          strAsms += (strAsms != "" ? ", " : "") + (edition[i] == EditionUnknown ? assembly_names[i] : "");
        AddResult(results, null, LicenseFileKind.Value1, "Cannot get information about versions for " + strAsms);
      }

      // DTE collections are 1-based, so indexes run from 1 to Count. Container projects are walked
      // recursively; the rest are checked directly.
      objSolution = appDTE.Solution;
      int numProj = objSolution.Projects.Count;
      for (int i = 1; i <= numProj; i++)
      {
        Project objProject = objSolution.Projects.Item(i);
        string strType = objProject.Kind.ToUpper(CultureInfo.InvariantCulture);
        if (strType == SolutionFolderKind)
          SortFluderProject(results, objProject);
        else
          SortProject(results, objProject);
      }

      // Checked after all stages, so this row appears only when neither the global checks nor any
      // project produced a row.
      if (results.Rows.Count == 0)
        AddResult(results, null, LicenseFileKind.Value0, "There is no opened projects.");

      // First display: the form is resized by the difference between the placeholder grid and the
      // panel's grid, with the height clamped to 250..500. Example: a 700x360 form with a 678x220
      // placeholder and a 678x400 panel grid gives 700x540, which is clamped to 700x500.
      if (objLicenseEditor == null)
      {
        InitLicenseEditor();
        objLicenseEditor.FillData(results);
        Size size = Size - this.dataGridView2.Size;
        size += objLicenseEditor.ResultsDataGrid.Size;
        size.Height = Math.Max(250, Math.Min(500, size.Height));
        Size = size;
        objLicenseEditor.GreeeLines(false);
      }
      else
      {
        // On a refresh the form keeps its size, and the new panel, which inherited the old bounds,
        // is made 3 pixels narrower and shorter than the panel it replaced.
        InitLicenseEditor();
        objLicenseEditor.FillData(results);
        objLicenseEditor.Size -= new Size(3, 3);
        objLicenseEditor.GreeeLines(true);
      }
      // Centres the panel horizontally: a 694-wide client area and a 678-wide panel put its left
      // edge at (694 - 678) / 2 = 8.
      objLicenseEditor.Location = new Point((this.ClientSize.Width - objLicenseEditor.Width) / 2, objLicenseEditor.Location.Y);
      // Moves Close so its right edge sits one pixel past the panel's right edge. Example: panel
      // left 8 and width 678 (right edge 686), with Close at left 607 and width 75, give 686 - 607
      // - 75 + 1 = 5, so Close moves to left 612.
      int increment = (objLicenseEditor.Width + objLicenseEditor.Left) - btnClose.Left - btnClose.Width + 1;
      btnClose.Left += increment;
      // Centres Close vertically in the gap under the panel: client height 334, panel bottom 289
      // and button height 23 give (334 - 289 - 23) / 2 + 289 + 1 = 301.
      btnClose.Top = (ClientSize.Height - objLicenseEditor.Bottom - btnClose.Height) / 2 + objLicenseEditor.Bottom + 1;
    }

    /// <summary>
    /// Walks a container project through its 1-based ProjectItems. Each child's SubProject is
    /// either another container, walked recursively, or a real project passed to SortProject. Items
    /// without a SubProject are skipped.
    /// </summary>
    private void SortFluderProject(DataTable results, Project objProject)
    {
      int numChildProjects = objProject.ProjectItems.Count;
      for (int j = 1; j <= numChildProjects; j++)
      {
        Project objChildProject = objProject.ProjectItems.Item(j).SubProject;
        if (objChildProject == null)
          continue;

        string strType = objChildProject.Kind.ToUpper(CultureInfo.InvariantCulture);
        if (strType == SolutionFolderKind)
          SortFluderProject(results, objChildProject);
        else
          SortProject(results, objChildProject);
      }
    }

    /// <summary>
    /// Checks one project and routes it by type. Four project kinds get a fixed informational row
    /// and no further checks. A project with no file name or no configuration manager is skipped
    /// without a row, while one that throws on those properties gets an unknown-type row. Otherwise
    /// the provider reference and licenses.licx items are looked up once and passed to the check
    /// chosen by GetApplicationTypeForProject.
    /// </summary>
    private void SortProject(DataTable results, Project objProject)
    {
      string strType = objProject.Kind.ToUpper(CultureInfo.InvariantCulture);
      if (strType == "{D183A3D8-5FD8-494B-B014-37F57B35E655}" ||
        strType == "{D2ABAB84-BF74-430A-B69E-9DC6D40DDA17}" ||
          strType == "{999D2CB9-9277-4465-A902-1604ED3686A3}" ||
        strType == "{F14B399A-7131-4C87-9E4B-1186C45EF12D}")
      {
        AddResult(results, objProject, LicenseFileKind.Value0, "Application with this project type will run with installed " + ProductName);
        return;
      }

      try
      {
        if (objProject.FileName == null || objProject.FileName == "" || objProject.ConfigurationManager == null)
          return;
      }
      catch
      {
        AddResult(results, objProject, LicenseFileKind.Value1, "Unknown project type. Embed licensing information if needed according to " + ProductName + " documentation");
        return;
      }

      Reference devartLicenseReference = ProjectHelper.GetDevartLicenseReference(objProject, "Devart.Data." + ProviderName);
      ProjectItem[] licenseFiles = ProjectHelper.GetProjectItems(objProject, "licenses.licx");
      // Several licenses.licx files are reported here, but each copy is still checked by the
      // routines below.
      if (licenseFiles != null && licenseFiles.Length > 1)
        AddResult(results, objProject, LicenseFileKind.Value1, "Project has " + licenseFiles.Length.ToString() + " licenses.licx files.");
      // Value1 and Value3 come from OutputType 0 and 1 and share the application check. Value2
      // (OutputType 2) uses the library check, and Value7 uses the same check with bWeb set, which
      // skips the dependent-project analysis. Value4 marks a web site.
      WizardStep appType = GetApplicationTypeForProject(objProject);
      switch (appType)
      {
        case WizardStep.Value0:
          AddResult(results, objProject, LicenseFileKind.Value1, "Unknown project type. " +
            "Embed licensing information if needed according to " + ProductName + " documentation");
          break;
        case WizardStep.Value1:
        case WizardStep.Value3:
          CheckApplicationLicenses(results, objProject, devartLicenseReference, licenseFiles);
          break;
        case WizardStep.Value2:
          CheckLibraryLicenses(results, objProject, devartLicenseReference, licenseFiles, false);
          break;
        case WizardStep.Value7:
          CheckLibraryLicenses(results, objProject, devartLicenseReference, licenseFiles, true);
          break;
        case WizardStep.Value4:
          CheckWebProjectLicenseResource(results, objProject, devartLicenseReference, licenseFiles);
          break;
        default:
          AddResult(results, objProject, LicenseFileKind.Value1, "Unknown project type. Embed licensing information if needed according to " + ProductName + " documentation");
          break;
      }
    }

    /// <summary>
    /// Maps the OutputType property to a WizardStep: 0 gives Value1, 1 gives Value3, 2 gives
    /// Value2, and anything else, or a non-int value, leaves Value0. A WebSiteType property holding
    /// an int overrides the result with Value4, whatever OutputType said.
    /// </summary>
    private static WizardStep GetApplicationTypeForProject(Project objProject)
    {
      WizardStep appType = WizardStep.Value0;
      object outputTypeObject = ProjectHelper.GetProjectProperty(objProject.Properties, "OutputType");
      bool isCompact = false;
      if (outputTypeObject != null && outputTypeObject.GetType() == typeof(int))
        switch ((int)outputTypeObject)
        {
          case 0: // prjOutputTypeWinExe
            appType = isCompact ? WizardStep.Value5 : WizardStep.Value1;
            break;
          case 1: // prjOutputTypeExe
            appType = isCompact ? WizardStep.Value5 : WizardStep.Value3;
            break;
          case 2: // prjOutputTypeLibrary
            appType = isCompact ? WizardStep.Value6 : WizardStep.Value2;
            break;
        }

      outputTypeObject = ProjectHelper.GetProjectProperty(objProject.Properties, "WebSiteType");
      if (outputTypeObject != null && outputTypeObject.GetType() == typeof(int))
        appType = WizardStep.Value4;
      return appType;
    }

    /// <summary>
    /// Reads the first AssemblyConfiguration attribute and searches its lower-cased text. "trial"
    /// is tested first, so text containing both words yields EditionTrial. A null assembly, a
    /// missing attribute or text with neither word gives EditionUnknown.
    /// </summary>
    private int GetAssemblyEdition(Assembly assembly)
    {
      if (assembly == null)
        return EditionUnknown;
      object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), true);
      if (attributes != null && attributes.Length != 0)
      {
        if (((AssemblyConfigurationAttribute)attributes[0]).Configuration.ToLower(CultureInfo.InvariantCulture).IndexOf("trial") >= 0)
          return EditionTrial;
        if (((AssemblyConfigurationAttribute)attributes[0]).Configuration.ToLower(CultureInfo.InvariantCulture).IndexOf("standard") >= 0)
          return EditionStandard;
        return EditionUnknown;
      }
      return EditionUnknown;
    }

    /// <summary>
    /// Returns the raw configuration text for display, or an empty string when the assembly is null
    /// or has no attribute; ProcessSolution prints "unknown" for the empty case.
    /// </summary>
    private string GetAssemblyEditionName(Assembly assembly)
    {
      if (assembly == null)
        return "";
      object[] attributes = assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), true);
      if (attributes != null && attributes.Length != 0)
        return ((AssemblyConfigurationAttribute)attributes[0]).Configuration;
      return "";
    }

    /// <summary>
    /// Shortcut for a row with action Value0 and no file or parameter, which ResultDoubleClicked
    /// treats as having no fix.
    /// </summary>
    private static void AddResult(DataTable results, object projectObject, LicenseFileKind type, string description)
    {
      AddResult(results, projectObject, type, description, ExecutableScope.Value0, null, null);
    }

    /// <summary>
    /// Appends one report row unless a row with the same Type, Description and Project already
    /// exists. Action, File and Parameter1 take no part in the comparison, so the first row added
    /// wins and a later duplicate's fix data is dropped.
    /// </summary>
    private static void AddResult(DataTable results, object projectObject, LicenseFileKind type, string description, ExecutableScope action, string line, object originalObject)
    {
      for (int i = 0; i < results.Rows.Count; i++)
      {
        DataRow row = results.Rows[i];
        if (object.Equals(row["Type"], (int)type) &&
          object.Equals(row["Description"], description) &&
          object.Equals(row["Project"], projectObject))
          return;
      }

      DataRow newRow = results.NewRow();
      newRow["Type"] = (int)type;
      newRow["Description"] = description;
      newRow["Project"] = projectObject == null ? System.DBNull.Value : projectObject;
      newRow["Action"] = (int)action;
      newRow["File"] = line == null ? DBNull.Value : (object)line;
      newRow["Parameter1"] = originalObject == null ? DBNull.Value : originalObject;
      results.Rows.Add(newRow);
    }

    /// <summary>
    /// Reads OutputPath straight from the project XML. It walks the children of the document's
    /// first node, takes each PropertyGroup whose first attribute contains both "$(Configuration)"
    /// and configName, and returns the first OutputPath text inside it. Matching is by substring,
    /// so configName "Debug" matches a condition like '$(Configuration)|$(Platform)' ==
    /// 'Debug|AnyCPU'. Returns an empty string when no group qualifies.
    /// </summary>
    private string GetConfigurationValue(string csprojFileName, string configName)
    {
      XmlDocument projectDom = new XmlDocument();
      projectDom.Load(csprojFileName);

      XmlNode rootNode = projectDom.FirstChild;
      for (int i = 0; i < rootNode.ChildNodes.Count; i++)
      {
        XmlNode childNode = rootNode.ChildNodes[i];
        if ((childNode.Name == "PropertyGroup") &&
          (childNode.Attributes.Count > 0) &&
          (childNode.Attributes[0].Value.Contains("$(Configuration)")) &&
          (childNode.Attributes[0].Value.Contains(configName)))
        {
          foreach (XmlNode node in childNode.ChildNodes)
            if (node.Name == "OutputPath")
              return node.InnerText;
        }
      }

      return "";
    }

    /// <summary>
    /// Checks the license embedded in an application's built output. The output folder comes from
    /// the active configuration's OutputPath, or from the project file via GetConfigurationValue
    /// when that property is null. A missing file or missing resource ends the check with a row
    /// already added; otherwise the resource is read and validated, and exactly one success or
    /// error row is added.
    /// </summary>
    private void CheckProjectLicenseResource(DataTable results, Project objProject)
    {
      string shortExecutableName = ProjectHelper.GetProjectProperty(objProject.Properties, "OutputFileName") as string;
      string exePath = ProjectHelper.GetProjectProperty(objProject.ConfigurationManager.ActiveConfiguration.Properties, "OutputPath") as string;
      if (exePath == null)
      {
        // The project file path is the project's FullPath joined with its FileName.
        string csprojFileName = Path.Combine(ProjectHelper.GetProjectProperty(objProject.Properties, "FullPath") as string, ProjectHelper.GetProjectProperty(objProject.Properties, "FileName") as string);
        exePath = GetConfigurationValue(csprojFileName, objProject.ConfigurationManager.ActiveConfiguration.ConfigurationName);
      }
      string executableFileName;
      // A rooted folder is used as is. Example: with FullPath P, OutputPath bin\Debug and output
      // App.exe, the file checked is P\bin\Debug\App.exe.
      if (Path.IsPathRooted(exePath))
        executableFileName = Path.Combine(exePath, shortExecutableName);
      else
        executableFileName = Path.Combine(ProjectHelper.GetProjectProperty(objProject.Properties, "FullPath") as string, Path.Combine(exePath, shortExecutableName));

      string executableName = Path.GetFileNameWithoutExtension(shortExecutableName);
      if (!File.Exists(executableFileName))
      {
        AddResult(results, objProject, LicenseFileKind.Value1, "Cannot check license information in the compiled module, file does not exist: " + executableFileName);
        return;
      }
      Stream compiledLicenseFile = GetDevartLicenseStream(results, objProject, executableFileName);
      if (compiledLicenseFile == null)
        return; // assembly doesn't have licenses file, exceptional situation

      string devartLicenseFileText;

      string message = null;
      // The resource is looked up under the upper-cased output file name. Only when reading
      // succeeds is the text validated, against the module name without extension.
      int result = LicenseReader.Instance.ReadLicenseFile(compiledLicenseFile, shortExecutableName.ToUpper(CultureInfo.InvariantCulture), ObjCommonInterfaceType.AssemblyQualifiedName, out devartLicenseFileText, out message);
      if (result == LicenseOk)
        result = LicenseChecker.Instance.CheckDevartLicenseFileText(devartLicenseFileText, executableName, true, out message);

      string messageText;
      // LicenseOk is listed last, but the case still matches by value: it adds the success row and
      // returns before the error row.
      switch (result)
      {
        case LicenseNotValid:
          messageText = "License is not valid in " + executableFileName + " file.";
          break;
        case LicenseExpired:
          messageText = "License is expired in " + executableFileName + " file.";
          break;
        default:
          messageText = LicenseChecker.Instance.GetLicenseMessage(result, message);
          break;
        case LicenseOk:
          AddResult(results, objProject, LicenseFileKind.Value0, "The compiled module has correct license information.");
          return;
      }
      AddResult(results, objProject, LicenseFileKind.Value2, "Error in the compiled module: " + messageText);
    }

    /// <summary>
    /// Checks the library's license sources first. The compiled library is inspected only when the
    /// project references the provider assembly.
    /// </summary>
    private void CheckLibraryLicenses(DataTable results, Project objProject, Reference devartLicenseReference, ProjectItem[] licenseFiles, bool bWeb)
    {
      CheckLibraryLicenseFiles(results, objProject, devartLicenseReference, licenseFiles, bWeb);

      if (devartLicenseReference != null)
        CheckCompiledLibrary(results, objProject);
    }

    /// <summary>
    /// For each licenses.licx (or once when there are none), it judges the file and the project's
    /// *.licenses resource, then decides whether the library needs a license at all. For non-web
    /// libraries, it finds the solution's projects that depend on this one. Each dependent that is
    /// neither listed in the license file's application list nor carrying its own valid license
    /// gets an error row. Finally it reports the set of applications that can use the library.
    /// </summary>
    private void CheckLibraryLicenseFiles(DataTable results, Project objProject, Reference devartLicenseReference, ProjectItem[] licenseFiles, bool bWeb)
    {
      // A null item list still runs the loop once with a null item, which CheckCustomLicenseFile
      // reports as Undefined, so projects without licenses.licx get the rest of the analysis.
      int count = licenseFiles == null ? 1 : licenseFiles.Length;
      for (int i = 0; i < count; i++)
      {
        ProjectItem licenseFile = licenseFiles == null ? null : licenseFiles[i];
        int licenseFileValidity = CheckCustomLicenseFile(results, objProject, devartLicenseReference, devartLicenseReference == null, licenseFile);
        // Recomputed on every pass because it does not depend on the license file; with several
        // files, AddResult drops the repeated success row.
        int resourceValidity = CheckProjectOutput(results, objProject);
        if (licenseFileValidity == ValidityValid)
          AddResult(results, objProject, LicenseFileKind.Value0, "The project has correct licenses.licx file.");
        if (resourceValidity == ValidityValid)
          AddResult(results, objProject, LicenseFileKind.Value0, "The project has correct license in *.licenses recourse.");
        // No provider reference and no provider mention in app.config or web.config means no
        // license is needed. The method then returns, so any further licenses.licx items are not
        // examined.
        if (devartLicenseReference == null && !CheckConnectionStringInConfiguration(objProject))
        {
          AddResult(results, objProject, LicenseFileKind.Value0, "License is not needed. The library does not have reference to Devart.Data." + ProviderName + ".");
          return;
        }
        if (bWeb)
          continue;

        ArrayList usedBy = new ArrayList();
        string[] licensedApplications = null;
        string licenseFileName = null;
        if (licenseFile != null)
        {
          licenseFileName = ProjectHelper.GetProjectProperty(licenseFile.Properties, "FullPath") as string;
          // The application list is read through the license file's full path; without a file it
          // stays null.
          licensedApplications = LicenseChecker.Instance.GetLicensedApplications(licenseFileName);
        }
        ArrayList dependentProjects = new ArrayList();
        ProjectHelper.GetDependentProjects(objSolution, objProject, dependentProjects);
        // With no dependent projects there is nothing to cross-check, so a warning carrying a fix
        // action is added and the method returns.
        if (dependentProjects.Count == 0)
        {
          AddResult(results, objProject, LicenseFileKind.Value1, "The library has a reference to Devart.Data." + ProviderName + " but cannot check if the library is used by an additional executable.",
            ExecutableScope.Value3, licenseFileName, licenseFile);
          return;
        }
        for (int j = 0; j < dependentProjects.Count; j++)
        {
          Project dependentProject = dependentProjects[j] as Project;
          string outputFileName = ProjectHelper.GetProjectProperty(dependentProject.Properties, "OutputFileName") as string;
          // listed is -1 when there is no application list (no file, or an empty list). It is 0
          // when a list exists but this dependent's output file name is not in it, and 1 when it
          // is, compared case-insensitively.
          int listed = -1;
          if (licensedApplications != null && licensedApplications.Length != 0)
          {
            listed = 0;
            if (outputFileName != null)
            {
              for (int k = 0; k < licensedApplications.Length; k++)
              {
                if (string.Compare(licensedApplications[k], outputFileName, true) == 0)
                {
                  listed = 1;
                  break;
                }
              }
            }
          }
          bool isLicensed = true;
          // && binds tighter than ||, so the dependent is examined on its own when it is not
          // listed, or when neither the library's file nor its resource is valid. It counts as
          // licensed when its own licenses.licx or *.licenses resource is valid. A dependent that
          // is listed and backed by a valid library license is accepted without that check.
          if (listed <= 0 || licenseFileValidity != ValidityValid && resourceValidity != ValidityValid)
          {
            Reference applicationReference = ProjectHelper.GetDevartLicenseReference(dependentProject, "Devart.Data." + ProviderName);
            ProjectItem[] applicationLicenseFiles = ProjectHelper.GetProjectItems(dependentProject, "licenses.licx");
            isLicensed = CheckCustomLicenseFiles(results, dependentProject, applicationReference, applicationReference == null, applicationLicenseFiles) == ValidityValid ||
              CheckProjectOutput(results, dependentProject) == ValidityValid;
          }
          if (isLicensed)
            usedBy.Add(outputFileName);
          else
          {
            // An unlicensed dependent can add up to two rows: one when the library has neither
            // license source, and one keyed on listed, where -1 means no list and 0 means the list
            // lacks this application.
            if (licenseFileValidity == ValidityUndefined && resourceValidity == ValidityUndefined)
              AddResult(results, objProject, LicenseFileKind.Value2, "The library is used by " + dependentProject.Name + " but licenses.licx is not found in " + objProject.Name + ".",
                ExecutableScope.Value3, licenseFileName, licenseFile);
            if (listed == -1)
              AddResult(results, objProject, LicenseFileKind.Value2, "The library is used by " + dependentProject.Name + " but licenses.config is not found in " + objProject.Name + ".",
                ExecutableScope.Value3, licenseFileName, licenseFile);
            else if (listed == 0)
              AddResult(results, objProject, LicenseFileKind.Value2, "The library is used by " + dependentProject.Name + " but licenses.config does not have a reference.",
                ExecutableScope.Value2, licenseFileName, licenseFile);
          }
        }
        string applications = "";
        for (int j = 0; j < usedBy.Count; j++)
        {
          if (applications != "")
            applications += ", ";
          applications += (string)usedBy[j];
        }
        if (licensedApplications != null)
        {
          // Both sides are wrapped in ", " so only whole names match. Example: applications
          // "App.exe, Tool.exe" becomes ", APP.EXE, TOOL.EXE, ". A licensed entry "tool.exe" is
          // then found and skipped, while "Tool" is not found and is appended.
          string upperApplications = ", " + applications.ToUpper(CultureInfo.InvariantCulture) + ", ";
          for (int j = 0; j < licensedApplications.Length; j++)
          {
            if (upperApplications.IndexOf(", " + licensedApplications[j].ToUpper(CultureInfo.InvariantCulture) + ", ") < 0)
            {
              if (applications != "")
                applications += ", ";
              applications += licensedApplications[j];
            }
          }
        }
        if (applications != "")
          AddResult(results, objProject, LicenseFileKind.Value0, "The library can be used by " + applications + ".");
      }
    }

    /// <summary>
    /// Judges an executable project by its licenses.licx files and its *.licenses resource. If
    /// neither was found, it reports either that no license is needed (no reference and nothing in
    /// the config files) or that one is required. Otherwise it confirms each valid source and then
    /// inspects the compiled executable.
    /// </summary>
    private void CheckApplicationLicenses(DataTable results, Project objProject, Reference devartLicenseReference, ProjectItem[] licenseFiles)
    {
      int licenseFileValidity = CheckCustomLicenseFiles(results, objProject, devartLicenseReference, devartLicenseReference == null, licenseFiles);
      int executableValidity = CheckProjectOutput(results, objProject);

      if (licenseFileValidity == ValidityUndefined &&
        executableValidity == ValidityUndefined)
      {
        if ((devartLicenseReference == null) && !CheckConnectionStringInConfiguration(objProject))
          AddResult(results, objProject, LicenseFileKind.Value0, "License is not needed. Application does not have a reference to Devart.Data." + ProviderName + ".");
        else
          AddResult(results, objProject, LicenseFileKind.Value2, "The executable application has a reference to Devart.Data." +
              ProviderName + ". It must have license information inside.", ExecutableScope.Value1, null, null);
      }
      else
      {
        if (licenseFileValidity == ValidityValid)
          AddResult(results, objProject, LicenseFileKind.Value0, "The project has correct licenses.licx file.");
        if (executableValidity == ValidityValid)
          AddResult(results, objProject, LicenseFileKind.Value0, "The project has correct license resource.");
      }
      // The built executable is inspected only when at least one source was found, whether valid
      // or not.
      if (licenseFileValidity != ValidityUndefined ||
        executableValidity != ValidityUndefined)
        CheckProjectLicenseResource(results, objProject);
    }

    /// <summary>
    /// Looks for project items named after the output file plus ".licenses" and validates each one.
    /// An item with a non-embedded build action gets a fix row, an unreadable file gets an error
    /// row, and an invalid license gets an error row. Returns Undefined when no item held a license
    /// entry, Invalid when some did but none validated, and Valid when at least one validated. A
    /// null OutputFileName returns Undefined at once.
    /// </summary>
    private int CheckProjectOutput(DataTable results, Project objProject)
    {
      bool resourceFound = false;
      bool resourceIsValid = false;
      string outputFileName = ProjectHelper.GetProjectProperty(objProject.Properties, "OutputFileName") as string;
      if (outputFileName == null)
        return ValidityUndefined;

      string moduleName = Path.GetFileNameWithoutExtension(outputFileName);
      ProjectItem[] resourceFiles = ProjectHelper.GetProjectItems(objProject, outputFileName + ".licenses", true);
      int count = resourceFiles == null ? 0 : resourceFiles.Length;
      for (int i = 0; i < count; i++)
      {
        ProjectItem resourceFile = resourceFiles[i];
        string resourceFileName = ProjectHelper.GetProjectProperty(resourceFile.Properties, "FullPath") as string;
        if (resourceFileName == null)
          continue;

        object buildAction = ProjectHelper.GetProjectProperty(resourceFile.Properties, "BuildAction");
        // 3 is the build action the double-click handler writes. Any other int adds a row with
        // action Value4 carrying the path and item, so double-clicking that row changes the build
        // action.
        if (buildAction != null && buildAction.GetType() == typeof(int) && (int)buildAction != 3)
          AddResult(results, objProject, LicenseFileKind.Value2, "Build Action must be \"Embedded Resource\" for " + resourceFileName + " file.",
            ExecutableScope.Value4, resourceFileName, resourceFile);

        FileStream resourceStream = null;
        try
        {
          resourceStream = new FileStream(resourceFileName, FileMode.Open, FileAccess.Read);
        }
        catch (Exception)
        {
          AddResult(results, objProject, LicenseFileKind.Value2, "Cannot read from file " + resourceFileName + ".");
        }
        if (resourceStream == null)
          continue;

        try
        {
          string licenseFileText;
          string message = null;
          int result = LicenseReader.Instance.ReadLicenseFile(resourceStream, outputFileName.ToUpper(CultureInfo.InvariantCulture), ObjCommonInterfaceType.AssemblyQualifiedName, out licenseFileText, out message);
          if (result == LicenseOk)
            result = LicenseChecker.Instance.CheckDevartLicenseFileText(licenseFileText, moduleName, true, out message);
          // Any result other than LicenseNotFound counts as found, including invalid or expired
          // ones; this is what separates Invalid from Undefined.
          if (result != LicenseNotFound)
            resourceFound = true;

          string messageText;
          switch (result)
          {
            case LicenseNotValid:
              messageText = "License is not valid in " + resourceFileName + " file.";
              break;
            case LicenseExpired:
              messageText = "License is expired in " + resourceFileName + " file.";
              break;
            default:
              messageText = LicenseChecker.Instance.GetLicenseMessage(result, message);
              break;
            case LicenseOk:
              resourceIsValid = true;
              // continue skips the error row and moves to the next item, and the finally block
              // still closes the stream.
              continue;
          }
          AddResult(results, objProject, LicenseFileKind.Value2, messageText);
        }
        finally
        {
          resourceStream.Close();
        }
      }
      if (!resourceFound)
        return ValidityUndefined;
      if (!resourceIsValid)
        return ValidityInvalid;
      return ValidityValid;
    }

    /// <summary>
    /// Combines the per-file results: Undefined when no file had the connection line, Invalid when
    /// any file was invalid, otherwise Valid. Example: one Undefined file and one Valid file give
    /// Valid, while one Valid and one Invalid give Invalid. A null list is checked once as a null
    /// item and so gives Undefined.
    /// </summary>
    private int CheckCustomLicenseFiles(DataTable results, Project objProject, Reference devartLicenseReference, bool bNoReference, ProjectItem[] licenseFiles)
    {
      bool licenseFileFound = false;
      bool licenseFilesAreValid = true;
      int count = licenseFiles == null ? 1 : licenseFiles.Length;
      for (int i = 0; i < count; i++)
      {
        ProjectItem licenseFileItem = licenseFiles == null ? null : licenseFiles[i];
        int validity = CheckCustomLicenseFile(results, objProject, devartLicenseReference, bNoReference, licenseFileItem);
        if (validity != ValidityUndefined)
          licenseFileFound = true;
        if (validity == ValidityInvalid)
          licenseFilesAreValid = false;
      }
      if (!licenseFileFound)
        return ValidityUndefined;
      if (!licenseFilesAreValid)
        return ValidityInvalid;
      return ValidityValid;
    }

    /// <summary>
    /// Scans one licenses.licx for the line naming the provider connection type. A complete line
    /// has five comma-separated fields: type, assembly name, Version=RequiredVersion,
    /// Culture=neutral and a fixed key token. Each deviation found adds a row and marks the file
    /// invalid, while a two-field line is accepted unless the project lacks a provider reference.
    /// Returns Undefined when the item is null or no such line exists, Invalid on any problem or
    /// read error, otherwise Valid.
    /// </summary>
    private int CheckCustomLicenseFile(DataTable results, Project objProject, Reference devartLicenseReference, bool bNoReference, ProjectItem licenseFileItem)
    {
      if (licenseFileItem == null)
        return ValidityUndefined;

      bool devartReferencesAreInvalid = false;
      object buildAction = ProjectHelper.GetProjectProperty(licenseFileItem.Properties, "BuildAction");
      string licenseFileName = ProjectHelper.GetProjectProperty(licenseFileItem.Properties, "FullPath") as string;
      if (buildAction != null && buildAction.GetType() == typeof(int) && (int)buildAction != 3)
        AddResult(results, objProject, LicenseFileKind.Value2, "Build Action must be \"Embedded Resource\" for licenses.licx file.",
          ExecutableScope.Value4, licenseFileName, licenseFileItem);

      try
      {
        // Unsaved editor changes are written out first, because the check reads the file from
        // disk.
        if (licenseFileItem.IsDirty)
          licenseFileItem.Save(licenseFileName);

        StreamReader reader = new StreamReader(licenseFileName);
        bool bHasLicenseReference = false;
        try
        {
          string text = reader.ReadLine();
          while (text != null)
          {
            if (text != "")
            {
              // Split drops empty fields, so "a,,b" counts as two fields.
              string[] references = text.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
              if (references.Length >= 1 && references[0].Trim() == "Devart.Data." + ProviderName + "." + ProviderVariant + "Connection")
              {
                bHasLicenseReference = true;
                // A matching type with a missing or different assembly field is an invalid link.
                if (references.Length < 2 || references[1].Trim() != "Devart.Data." + ProviderName)
                {
                  AddResult(results, objProject, LicenseFileKind.Value2, "Invalid link to " + "Devart.Data." + ProviderName + "." + ProviderVariant + "Connection in licenses.licx file.",
                               ExecutableScope.Value1, licenseFileName, licenseFileItem);
                  devartReferencesAreInvalid = true;
                }
                else
                {
                  if (references.Length != 2)
                  {
                    // A Version field that differs from RequiredVersion is reported as wrong (a
                    // Value2 row) when it equals the project's actual reference version other than
                    // 0.0.0.0. Otherwise it is reported only as possibly wrong (a Value1 row).
                    // Either way the file is marked invalid.
                    if (references.Length >= 3 && references[2].Trim().StartsWith("Version") && references[2].Trim() != "Version=" + RequiredVersion)
                    {
                      if (devartLicenseReference != null && devartLicenseReference.Version != "0.0.0.0" &&
                         references[2].Trim() == "Version=" + devartLicenseReference.Version)
                        AddResult(results, objProject, LicenseFileKind.Value2, "Wrong " + "Devart.Data." + ProviderName + " version in licenses.licx file.", ExecutableScope.Value1, licenseFileName, licenseFileItem);
                      else
                        AddResult(results, objProject, LicenseFileKind.Value1, "Possibly " + "Devart.Data." + ProviderName + " version is wrong in licenses.licx file.",
                             ExecutableScope.Value0, licenseFileName, licenseFileItem);
                      devartReferencesAreInvalid = true;
                    }
                    // Any line with more than two fields must have exactly five, with the culture
                    // and key token fields exactly as given; a three- or four-field line always
                    // fails here.
                    if (references.Length != 5 || references[3].Trim() != "Culture=neutral" || references[4].Trim() != "PublicKeyToken=09af7300eec23701")
                    {
                      AddResult(results, objProject, LicenseFileKind.Value2, "Invalid link to " + "Devart.Data." + ProviderName + "." + ProviderVariant + "Connection in licenses.licx file.",
                           ExecutableScope.Value1, licenseFileName, licenseFileItem);
                      devartReferencesAreInvalid = true;
                    }
                  }
                  // A short two-field line is flagged only when the project has no provider
                  // reference.
                  if (bNoReference && references.Length <= 2)
                  {
                    AddResult(results, objProject, LicenseFileKind.Value2, "Project does not have a reference to " + "Devart.Data." +
                      ProviderName + ". It is recommended to write a complete link to " + "Devart.Data." + ProviderName + "." + ProviderVariant + "Connection in the licenses.licx file.",
                      ExecutableScope.Value1, licenseFileName, licenseFileItem);
                    devartReferencesAreInvalid = true;
                  }
                }
                // text is never empty here, so this flags a line whose first or last character is
                // a space. The fields are compared after Trim, so such spaces do not trip the
                // earlier checks.
                if (text.Length >= 1 && text[0] == ' ' || text[text.Length - 1] == ' ')
                {
                  AddResult(results, objProject, LicenseFileKind.Value2, "Link to " + "Devart.Data." + ProviderName + "." + ProviderVariant + "Connection" + " must have no leading and trailing spaces in the licenses.licx file.",
                        ExecutableScope.Value1, licenseFileName, licenseFileItem);
                  devartReferencesAreInvalid = true;
                }
              }
            }
            text = reader.ReadLine();
          }
        }
        finally
        {
          if (reader != null)
            reader.Close();
        }
        // Returns Undefined when no connection line was found, even if a build-action row was
        // added above.
        if (!bHasLicenseReference)
          return ValidityUndefined;
      }
      catch (Exception ex)
      {
        // A read failure reports the exception text and makes the file Invalid rather than
        // Undefined.
        AddResult(results, objProject, LicenseFileKind.Value2, ex.Message);
        devartReferencesAreInvalid = true;
      }
      if (!devartReferencesAreInvalid)
        return ValidityValid;
      else
        return ValidityInvalid;
    }

    /// <summary>
    /// Returns true when app.config or web.config shows the project uses the provider even without
    /// a reference. That means either an entity-client connection string containing
    /// provider=&lt;provider assembly name&gt;, or a system.web compilation assembly entry naming
    /// it. The regexes are case-sensitive, so "Provider=" in capitals does not match. Only the
    /// first item of each file name is read, and a file that fails to load or parse is skipped
    /// silently.
    /// </summary>
    private bool CheckConnectionStringInConfiguration(Project objProject)
    {
      string stringConnectDevart = String.Format(@"\bprovider\s*=\s*Devart.Data.{0}\b", ProviderName);
      string stringDevart = String.Format(@"\bDevart.Data.{0}\b", ProviderName);

      bool notFound = false;
      // Pass 0 reads app.config and pass 1 reads web.config; the first match returns immediately.
      for (int iConfigType = 0; iConfigType < 2; iConfigType++)
      {
        try
        {
          string configFileName = iConfigType == 0 ? "app.config" : "web.config";
          ProjectItem[] configFiles = ProjectHelper.GetProjectItems(objProject, configFileName);
          if (configFiles != null && configFiles.Length > 0)
          {
            string fileName = ProjectHelper.GetProjectProperty(configFiles[0].Properties, "FullPath") as string;
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);

            foreach (XmlNode connectionNode in doc.SelectNodes("configuration/connectionStrings/add"))
            {
              XmlNode attr = connectionNode.Attributes.GetNamedItem("providerName");
              if (attr != null && attr.Value.ToLower() == "system.data.entityclient")
              {
                attr = connectionNode.Attributes.GetNamedItem("connectionString");
                if (attr != null && attr.Value != null)
                {
                  Regex reConnectStringDevart = new Regex(stringConnectDevart);
                  notFound = reConnectStringDevart.IsMatch(attr.Value);
                  if (notFound)
                    return notFound;
                }
              }
            }

            foreach (XmlNode assemblyNode in doc.SelectNodes("configuration/system.web/compilation/assemblies/add"))
            {
              XmlNode attr = assemblyNode.Attributes.GetNamedItem("assembly");
              if (attr != null && attr.Value != null)
              {
                Regex reDevart = new Regex(stringDevart);
                notFound = reDevart.IsMatch(attr.Value);
                if (notFound)
                  return notFound;
              }
            }
          }
        }
        catch
        {
        }
      }
      return notFound;
    }

    /// <summary>
    /// Library counterpart of CheckProjectLicenseResource. It locates the built file from the
    /// active OutputPath (joined to FullPath when relative, with no project-file fallback),
    /// extracts the embedded license resource, validates it against the library name without
    /// extension, and adds one success or error row.
    /// </summary>
    private void CheckCompiledLibrary(DataTable results, Project objProject)
    {
      string outputFileName = ProjectHelper.GetProjectProperty(objProject.Properties, "OutputFileName") as string;
      string outputPath = ProjectHelper.GetProjectProperty(objProject.ConfigurationManager.ActiveConfiguration.Properties, "OutputPath") as string;
      string executableFileName;
      if (Path.IsPathRooted(outputPath))
        executableFileName = Path.Combine(outputPath, outputFileName);
      else
        executableFileName = Path.Combine(ProjectHelper.GetProjectProperty(objProject.Properties, "FullPath") as string,
          Path.Combine(outputPath, outputFileName));

      string libraryName = Path.GetFileNameWithoutExtension(outputFileName);

      if (!File.Exists(executableFileName))
      {
        AddResult(results, objProject, LicenseFileKind.Value1, "Cannot check license information in the compiled module, file does not exist: " + executableFileName);
        return;
      }
      Stream compiledLicenseFile = GetDevartLicenseStream(results, objProject, executableFileName);
      if (compiledLicenseFile == null)
        return; // assembly doesn't have licenses file, exceptional situation

      string compiledFileText;
      string message = null;
      int result = LicenseReader.Instance.ReadLicenseFile(compiledLicenseFile, outputFileName.ToUpper(CultureInfo.InvariantCulture), ObjCommonInterfaceType.AssemblyQualifiedName, out compiledFileText, out message);
      if (result == LicenseOk)
        result = LicenseChecker.Instance.CheckDevartLicenseFileText(compiledFileText, libraryName, true, out message);

      string messageText;
      switch (result)
      {
        case LicenseNotValid:
          messageText = "License is not valid in " + executableFileName + " file.";
          break;
        case LicenseExpired:
          messageText = "License is expired in " + executableFileName + " file.";
          break;
        default:
          messageText = LicenseChecker.Instance.GetLicenseMessage(result, message);
          break;
        case LicenseOk:
          AddResult(results, objProject, LicenseFileKind.Value0, "The compiled module has correct license information.");
          return;
      }
      AddResult(results, objProject, LicenseFileKind.Value2, "Error in the compiled module: " + messageText);
    }

    /// <summary>
    /// Loads the file into a separate AppDomain through AssemblyLoader and fetches the resource
    /// named after the assembly file plus ".licenses". For a file whose extension is neither .exe
    /// nor .dll, "&lt;name&gt;.exe.licenses" is tried and then "&lt;name&gt;.dll.licenses". Returns
    /// a MemoryStream over the bytes, or null after adding a row when no resource exists or an
    /// error is caught. The domain is unloaded in the finally block.
    /// </summary>
    private System.IO.Stream GetDevartLicenseStream(DataTable results, Project objProject, string fileName)
    {
      string assemblyFullFileName;
      AssemblyLoader objAssemblyLoader;
      AppDomain objAssemblyCodeDomain = AssemblyLoader.LoadAssembly(fileName, out objAssemblyLoader);
      try
      {
        assemblyFullFileName = objAssemblyLoader.AssemblyFileName;
        string assemblyFileName = Path.GetFileNameWithoutExtension(assemblyFullFileName);
        // The extension is upper-cased before comparison, so ".Exe" and ".dll" both count.
        string extension = Path.GetExtension(assemblyFullFileName).ToUpper(CultureInfo.InvariantCulture);
        string licenseResourceName;
        byte[] data;
        if (extension == ".EXE" || extension == ".DLL")
        {
          licenseResourceName = assemblyFullFileName + ".licenses";
          data = objAssemblyLoader.GetAssemblyLicenseResource(licenseResourceName);
        }
        else
        {
          assemblyFullFileName = assemblyFileName + ".exe";
          licenseResourceName = assemblyFullFileName + ".licenses";
          data = objAssemblyLoader.GetAssemblyLicenseResource(licenseResourceName);
          if (data == null)
          {
            assemblyFullFileName = assemblyFileName + ".dll";
            licenseResourceName = assemblyFullFileName + ".licenses";
            data = objAssemblyLoader.GetAssemblyLicenseResource(licenseResourceName);
          }
        }

        if (data == null)
        {
          AddResult(results, objProject, LicenseFileKind.Value1, "The compilled module does not have license information.");
          return null;
        }
        return new MemoryStream(data);
      }
      catch (Exception e)
      {
        AddResult(results, objProject, LicenseFileKind.Value2, e.Message);
      }
      finally { AppDomain.Unload(objAssemblyCodeDomain); }
      return null;
    }

    /// <summary>
    /// Judges web projects by their licenses.licx files, always checked as if the project had a
    /// provider reference, and by App_Licenses.dll under a top-level item named bin, matched
    /// case-insensitively. Each App_Licenses.dll found is read under the key "APP_LICENSES.DLL",
    /// validated against "App_Licenses" and given its own success or error row. A missing bin
    /// folder or dll gives a warning and stops.
    /// </summary>
    private void CheckWebProjectLicenseResource(DataTable results, Project objProject, Reference devartLicenseReference, ProjectItem[] licenseFiles)
    {
      int devartLicenseFileValidity = CheckCustomLicenseFiles(results, objProject, devartLicenseReference, false, licenseFiles);
      if (devartLicenseFileValidity == ValidityUndefined)
        AddResult(results, objProject, LicenseFileKind.Value1, "The web project does not have Devart license.", ExecutableScope.Value1, null, null);
      else if (devartLicenseFileValidity == ValidityValid)
        AddResult(results, objProject, LicenseFileKind.Value0, "The project has correct licenses.licx file.");

      ProjectItem webFolderProjectItem = null;
      int numProjectItems = objProject.ProjectItems.Count;
      for (int j = 1; j <= numProjectItems; j++)
      {
        EnvDTE.ProjectItem i = objProject.ProjectItems.Item(j);
        if (i.Name.ToLower(CultureInfo.InvariantCulture) == "bin")
        {
          webFolderProjectItem = i;
          break;
        }
      }
      ProjectItem[] licensesAssemblyFiles = null;
      if (webFolderProjectItem != null)
        licensesAssemblyFiles = ProjectHelper.GetProjectItems(webFolderProjectItem, "App_Licenses.dll");
      if (licensesAssemblyFiles != null && licensesAssemblyFiles.Length > 1)
        AddResult(results, objProject, LicenseFileKind.Value1, "The project has " + licensesAssemblyFiles.Length.ToString() + " App_Licenses.dll files.");
      // Only null counts as missing; an empty array skips the loop without adding any row.
      if (licensesAssemblyFiles == null)
      {
        AddResult(results, objProject, LicenseFileKind.Value1, "The web project does not have App_Licenses.dll file. " +
           "Choose \"Build Runtime Licenses\" from the popup menu of the licenses.licx file to produce App_Licenses.dll.");
        return;
      }
      for (int iLicenses = 0; iLicenses < licensesAssemblyFiles.Length; iLicenses++)
      {
        string licensesAssemblyFileName = ProjectHelper.GetProjectProperty(licensesAssemblyFiles[iLicenses].Properties, "FullPath") as string;

        Stream compiledLicenseFile = GetDevartLicenseStream(results, objProject, licensesAssemblyFileName);
        if (compiledLicenseFile == null)
          continue;
        string devartLicenseFileText;
        string message = null;
        int result = LicenseReader.Instance.ReadLicenseFile(compiledLicenseFile, "APP_LICENSES.DLL", ObjCommonInterfaceType.AssemblyQualifiedName, out devartLicenseFileText, out message);
        if (result == LicenseOk)
          result = LicenseChecker.Instance.CheckDevartLicenseFileText(devartLicenseFileText, "App_Licenses", true, out message);

        string messageText;
        switch (result)
        {
          case LicenseNotFound:
            messageText = "App_Licenses.dll file" + " has no information about " + ProductName + ".";
            break;
          case LicenseNotValid:
            messageText = "License is not valid in App_Licenses.dll file.";
            break;
          case LicenseExpired:
            messageText = "License is expired in App_Licenses.dll file.";
            break;
          default:
            messageText = LicenseChecker.Instance.GetLicenseMessage(result, message);
            break;
          case LicenseOk:
            AddResult(results, objProject, LicenseFileKind.Value0, "The project has correct license in App_Licenses.dll file.");
            // continue inside the switch moves on to the next dll, skipping the error row.
            continue;
        }
        AddResult(results, objProject, LicenseFileKind.Value2, messageText);
      }
    }

    /// <summary>
    /// Judges a module only by its *.licenses resource. With no resource, a missing provider
    /// reference means no license is needed, while having one is an error. A valid resource adds a
    /// success row; an invalid one adds nothing beyond the rows CheckProjectOutput already wrote.
    /// </summary>
    private void CheckModuleLicenses(DataTable results, Project objProject, Reference devartLicenseReference, ProjectItem[] licenseFiles)
    {
      int executableValidity = CheckProjectOutput(results, objProject);
      if (executableValidity == ValidityUndefined)
      {
        if (devartLicenseReference == null)
        {
          AddResult(results, objProject, LicenseFileKind.Value0, "License is not needed. The module does not have a reference to Devart.Data." + ProviderName + ".");
          return;
        }
        AddResult(results, objProject, LicenseFileKind.Value2, "The module has a reference to Devart.Data." + ProviderName + ". It must have license information inside. Recompile the project.");
        return;
      }
      if (executableValidity == ValidityValid)
        AddResult(results, objProject, LicenseFileKind.Value0, "The project has correct license resource.");
    }
    #endregion

    #region Interface

    /// <summary>
    /// Stores the automation object, builds the report and shows the dialog modally. A failure
    /// while building is shown in a message box, and the dialog still opens.
    /// </summary>
    public void ShowLicenseInformation(_DTE dte)
    {
      appDTE = dte;
      try
      {
        ProcessSolution();
      }
      catch (Exception ex)
      {
        MessageBox.Show(ex.Message, ProductName);
      }

      ShowDialog();
    }
    #endregion

    /// <summary>
    /// Its assembly-qualified name is what every ReadLicenseFile call receives; it simply returns
    /// ContextType.
    /// </summary>
    private Type ObjCommonInterfaceType
    {
      get { return ContextType; }
    }

    private void LicenseInformationDialog_Load(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Shows the subclass's HelpTopic through the IDE's "Help" object. Nothing happens without a
    /// topic, without the automation object, or when that object is not the expected help
    /// interface.
    /// </summary>
    private void ShowHelp()
    {
      if (HelpTopic != null && HelpTopic != string.Empty && appDTE != null)
      {
        Microsoft.VisualStudio.VSHelp.Help help = appDTE.GetObject("Help") as Microsoft.VisualStudio.VSHelp.Help;
        if (help != null)
          help.DisplayTopicFromURL(HelpTopic);
      }
    }

    /// <summary>
    /// The title-bar help button and F1 both end in ShowHelp.
    /// </summary>
    private void LicenseInformationDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
    {
      ShowHelp();
    }

    private void LicenseInformationDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
    {
      ShowHelp();
    }
  }
}
