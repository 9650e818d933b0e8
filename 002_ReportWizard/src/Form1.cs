/*
 * Runs a report wizard over the monitoring "Checks" data. ReportWizardEngine.Engine.getDBType
 * picks the backend: 0 is the local Jet .mdb file, 1 is MySQL and 2 is SQL Server. wizard1_Load
 * sets the language of all texts and closes the form when the engine counts no resources. The
 * pages then run in order. The route page prefills the date range from the oldest and newest
 * check, and the time page checks that range. The filter page fills GResources and the checked
 * list side by side. The output page writes one temporary report per resource, and leaving it
 * merges them into the final file, opens it and empties the temp folder.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Security.Cryptography;
using System.Text;
using ReportWizard;
using System.Diagnostics;
using System.IO;
using System.Threading;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using ServerInspector;
using Gui;
using Gui.Wizard;

namespace ReportWizard
{
	public class Form1 : System.Windows.Forms.Form
	{
		private Gui.Wizard.Wizard wizard1;
		private Gui.Wizard.WizardPage wizardPage1;
		private Gui.Wizard.WizardPage wizardPage3;
		private Gui.Wizard.InfoPage infoPage1;
		private System.Windows.Forms.Timer timPPP;
		private Gui.Wizard.InfoContainer infoContainer1;
		private Gui.Wizard.WizardPage wpChooseRoute;
		private Gui.Wizard.Header hdrChooseRoute;
		private Label lblWelcome1;
		private Gui.Wizard.WizardPage wizardPage2;
		private Gui.Wizard.Header header1;
		private Gui.Wizard.WizardPage wizardPage5;
		private Label lblWelcome2;
		private Gui.Wizard.Header header2;
		private Label lblFrom;
		private Label lblTo;
		private Gui.Wizard.Header header3;
		private Gui.Wizard.Header header4;
		private CheckedListBox clbRessources;
		private Gui.Wizard.WizardPage wpFilter;
		/// <summary>
		/// Resource IDs for the filter page, kept in the same order as clbRessources. Entry i
		/// belongs to list item i, and wizardPage5_ShowFromNext relies on that match when it reads
		/// the check state by index.
		/// </summary>
		public ArrayList GResources = new ArrayList();
		private RadioButton rbDetailedReport;
		private RadioButton rbSummaryReport;
		private DateTimePicker dtpTo;
		private DateTimePicker dtpFrom;
		private Label lblDetailedDesctiption;
		private Label lblSummaryDescription;
		private Label lblPeriod;
		private Label lblOutputPath;
		private TextBox textBox1;
		private Button btnBrowse;
		private Label label8;
		private Label lblFinish;
		private RadioButton rbChooseRessources;
		private RadioButton rbAllRessources;
		private RadioButton rbTXT;
		private RadioButton rbHTML;
		private Button btnDeselectAll;
		private Button btnSelectAll;
        private PictureBox pbLoader;
		private PictureBox pbLoader2;
        private RadioButton rbPDF;
		/// <summary>
		/// Designer container that owns the timer. Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The designer setup registers the pages and hooks the page events that drive the whole
		/// flow.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Releases the designer components only on explicit disposal, then lets the base form
		/// release its own resources.
		/// </summary>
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
		/// The Pages.AddRange order sets the Next sequence: welcome, report type, time period,
		/// filter, output, finish. The page Controls.Add order does not affect navigation. Each
		/// ShowFromNext or CloseFromNext hookup here is what calls the handlers further down.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
			this.timPPP = new System.Windows.Forms.Timer(this.components);
			this.wizard1 = new Gui.Wizard.Wizard();
			this.wizardPage5 = new Gui.Wizard.WizardPage();
			this.rbPDF = new System.Windows.Forms.RadioButton();
			this.pbLoader2 = new System.Windows.Forms.PictureBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.lblOutputPath = new System.Windows.Forms.Label();
			this.rbTXT = new System.Windows.Forms.RadioButton();
			this.rbHTML = new System.Windows.Forms.RadioButton();
			this.header4 = new Gui.Wizard.Header();
			this.wpFilter = new Gui.Wizard.WizardPage();
			this.pbLoader = new System.Windows.Forms.PictureBox();
			this.btnDeselectAll = new System.Windows.Forms.Button();
			this.btnSelectAll = new System.Windows.Forms.Button();
			this.clbRessources = new System.Windows.Forms.CheckedListBox();
			this.rbChooseRessources = new System.Windows.Forms.RadioButton();
			this.rbAllRessources = new System.Windows.Forms.RadioButton();
			this.header3 = new Gui.Wizard.Header();
			this.wizardPage2 = new Gui.Wizard.WizardPage();
			this.lblPeriod = new System.Windows.Forms.Label();
			this.lblTo = new System.Windows.Forms.Label();
			this.lblFrom = new System.Windows.Forms.Label();
			this.dtpTo = new System.Windows.Forms.DateTimePicker();
			this.header2 = new Gui.Wizard.Header();
			this.dtpFrom = new System.Windows.Forms.DateTimePicker();
			this.wpChooseRoute = new Gui.Wizard.WizardPage();
			this.lblSummaryDescription = new System.Windows.Forms.Label();
			this.lblDetailedDesctiption = new System.Windows.Forms.Label();
			this.rbDetailedReport = new System.Windows.Forms.RadioButton();
			this.hdrChooseRoute = new Gui.Wizard.Header();
			this.header1 = new Gui.Wizard.Header();
			this.rbSummaryReport = new System.Windows.Forms.RadioButton();
			this.wizardPage1 = new Gui.Wizard.WizardPage();
			this.infoContainer1 = new Gui.Wizard.InfoContainer();
			this.lblFinish = new System.Windows.Forms.Label();
			this.lblWelcome2 = new System.Windows.Forms.Label();
			this.lblWelcome1 = new System.Windows.Forms.Label();
			this.wizardPage3 = new Gui.Wizard.WizardPage();
			this.infoPage1 = new Gui.Wizard.InfoPage();
			this.label8 = new System.Windows.Forms.Label();
			this.wizard1.SuspendLayout();
			this.wizardPage5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbLoader2)).BeginInit();
			this.wpFilter.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbLoader)).BeginInit();
			this.wizardPage2.SuspendLayout();
			this.wpChooseRoute.SuspendLayout();
			this.hdrChooseRoute.SuspendLayout();
			this.wizardPage1.SuspendLayout();
			this.infoContainer1.SuspendLayout();
			this.wizardPage3.SuspendLayout();
			this.infoPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// timPPP
			// 
			this.timPPP.Tick += new System.EventHandler(this.timPPP_Tick);
			// 
			// wizard1
			// 
			this.wizard1.Controls.Add(this.wizardPage5);
			this.wizard1.Controls.Add(this.wpFilter);
			this.wizard1.Controls.Add(this.wizardPage2);
			this.wizard1.Controls.Add(this.wpChooseRoute);
			this.wizard1.Controls.Add(this.wizardPage1);
			this.wizard1.Controls.Add(this.wizardPage3);
			this.wizard1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.wizard1.Location = new System.Drawing.Point(0, 0);
			this.wizard1.Name = "wizard1";
			this.wizard1.Pages.AddRange(new Gui.Wizard.WizardPage[] {
            this.wizardPage1,
            this.wpChooseRoute,
            this.wizardPage2,
            this.wpFilter,
            this.wizardPage5,
            this.wizardPage3});
			this.wizard1.Size = new System.Drawing.Size(492, 361);
			this.wizard1.TabIndex = 0;
			this.wizard1.CloseFromCancel += new System.ComponentModel.CancelEventHandler(this.wizard1_CloseFromCancel);
			this.wizard1.Load += new System.EventHandler(this.wizard1_Load);
			// 
			// wizardPage5
			// 
			this.wizardPage5.Controls.Add(this.rbPDF);
			this.wizardPage5.Controls.Add(this.pbLoader2);
			this.wizardPage5.Controls.Add(this.btnBrowse);
			this.wizardPage5.Controls.Add(this.textBox1);
			this.wizardPage5.Controls.Add(this.lblOutputPath);
			this.wizardPage5.Controls.Add(this.rbTXT);
			this.wizardPage5.Controls.Add(this.rbHTML);
			this.wizardPage5.Controls.Add(this.header4);
			this.wizardPage5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage5.IsFinishPage = false;
			this.wizardPage5.Location = new System.Drawing.Point(0, 0);
			this.wizardPage5.Name = "wizardPage5";
			this.wizardPage5.Size = new System.Drawing.Size(492, 313);
			this.wizardPage5.TabIndex = 12;
			this.wizardPage5.CloseFromNext += new Gui.Wizard.PageEventHandler(this.wizardPage5_CloseFromNext);
			this.wizardPage5.ShowFromNext += new System.EventHandler(this.wizardPage5_ShowFromNext);
			// 
			// rbPDF
			// 
			this.rbPDF.AutoSize = true;
			this.rbPDF.Location = new System.Drawing.Point(48, 122);
			this.rbPDF.Name = "rbPDF";
			this.rbPDF.Size = new System.Drawing.Size(44, 17);
			this.rbPDF.TabIndex = 12;
			this.rbPDF.TabStop = true;
			this.rbPDF.Text = "PDF";
			this.rbPDF.UseVisualStyleBackColor = true;
			// 
			// pbLoader2
			// 
			this.pbLoader2.Image = global::Gui.Properties.Resources.ajax_loader;
			this.pbLoader2.Location = new System.Drawing.Point(230, 82);
			this.pbLoader2.Name = "pbLoader2";
			this.pbLoader2.Size = new System.Drawing.Size(32, 32);
			this.pbLoader2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbLoader2.TabIndex = 11;
			this.pbLoader2.TabStop = false;
			// 
			// btnBrowse
			// 
			this.btnBrowse.Location = new System.Drawing.Point(392, 227);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(85, 23);
			this.btnBrowse.TabIndex = 8;
			this.btnBrowse.Text = "&Browse";
			this.btnBrowse.Visible = false;
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(48, 227);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(338, 21);
			this.textBox1.TabIndex = 7;
			this.textBox1.Visible = false;
			// 
			// lblOutputPath
			// 
			this.lblOutputPath.Location = new System.Drawing.Point(48, 211);
			this.lblOutputPath.Name = "lblOutputPath";
			this.lblOutputPath.Size = new System.Drawing.Size(80, 23);
			this.lblOutputPath.TabIndex = 6;
			this.lblOutputPath.Text = "Output path";
			this.lblOutputPath.Visible = false;
			// 
			// rbTXT
			// 
			this.rbTXT.Location = new System.Drawing.Point(48, 145);
			this.rbTXT.Name = "rbTXT";
			this.rbTXT.Size = new System.Drawing.Size(48, 24);
			this.rbTXT.TabIndex = 5;
			this.rbTXT.Text = "TXT";
			// 
			// rbHTML
			// 
			this.rbHTML.Checked = true;
			this.rbHTML.Location = new System.Drawing.Point(48, 92);
			this.rbHTML.Name = "rbHTML";
			this.rbHTML.Size = new System.Drawing.Size(56, 24);
			this.rbHTML.TabIndex = 4;
			this.rbHTML.TabStop = true;
			this.rbHTML.Text = "HTML";
			// 
			// header4
			// 
			this.header4.BackColor = System.Drawing.SystemColors.Control;
			this.header4.CausesValidation = false;
			this.header4.Description = "Select the output format of your report";
			this.header4.Image = ((System.Drawing.Image)(resources.GetObject("header4.Image")));
			this.header4.Location = new System.Drawing.Point(0, 0);
			this.header4.Name = "header4";
			this.header4.Size = new System.Drawing.Size(492, 64);
			this.header4.TabIndex = 2;
			this.header4.Title = "Output";
			// 
			// wpFilter
			// 
			this.wpFilter.Controls.Add(this.pbLoader);
			this.wpFilter.Controls.Add(this.btnDeselectAll);
			this.wpFilter.Controls.Add(this.btnSelectAll);
			this.wpFilter.Controls.Add(this.clbRessources);
			this.wpFilter.Controls.Add(this.rbChooseRessources);
			this.wpFilter.Controls.Add(this.rbAllRessources);
			this.wpFilter.Controls.Add(this.header3);
			this.wpFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpFilter.IsFinishPage = false;
			this.wpFilter.Location = new System.Drawing.Point(0, 0);
			this.wpFilter.Name = "wpFilter";
			this.wpFilter.Size = new System.Drawing.Size(492, 313);
			this.wpFilter.TabIndex = 11;
			this.wpFilter.ShowFromNext += new System.EventHandler(this.wpFilter_ShowFromNext);
			// 
			// pbLoader
			// 
			this.pbLoader.Image = global::Gui.Properties.Resources.ajax_loader;
			this.pbLoader.Location = new System.Drawing.Point(230, 82);
			this.pbLoader.Name = "pbLoader";
			this.pbLoader.Size = new System.Drawing.Size(32, 32);
			this.pbLoader.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pbLoader.TabIndex = 10;
			this.pbLoader.TabStop = false;
			// 
			// btnDeselectAll
			// 
			this.btnDeselectAll.Enabled = false;
			this.btnDeselectAll.Location = new System.Drawing.Point(175, 287);
			this.btnDeselectAll.Name = "btnDeselectAll";
			this.btnDeselectAll.Size = new System.Drawing.Size(105, 23);
			this.btnDeselectAll.TabIndex = 9;
			this.btnDeselectAll.Text = "Deselect all";
			this.btnDeselectAll.UseVisualStyleBackColor = true;
			this.btnDeselectAll.Click += new System.EventHandler(this.btnDeselectAll_Click);
			// 
			// btnSelectAll
			// 
			this.btnSelectAll.Enabled = false;
			this.btnSelectAll.Location = new System.Drawing.Point(64, 287);
			this.btnSelectAll.Name = "btnSelectAll";
			this.btnSelectAll.Size = new System.Drawing.Size(105, 23);
			this.btnSelectAll.TabIndex = 8;
			this.btnSelectAll.Text = "Select all";
			this.btnSelectAll.UseVisualStyleBackColor = true;
			this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
			// 
			// clbRessources
			// 
			this.clbRessources.Enabled = false;
			this.clbRessources.Location = new System.Drawing.Point(64, 152);
			this.clbRessources.Name = "clbRessources";
			this.clbRessources.Size = new System.Drawing.Size(392, 132);
			this.clbRessources.TabIndex = 7;
			// 
			// rbChooseRessources
			// 
			this.rbChooseRessources.Location = new System.Drawing.Point(48, 120);
			this.rbChooseRessources.Name = "rbChooseRessources";
			this.rbChooseRessources.Size = new System.Drawing.Size(160, 24);
			this.rbChooseRessources.TabIndex = 5;
			this.rbChooseRessources.Text = "The following resources";
			this.rbChooseRessources.CheckedChanged += new System.EventHandler(this.rbChooseRessources_CheckedChanged);
			// 
			// rbAllRessources
			// 
			this.rbAllRessources.Checked = true;
			this.rbAllRessources.Location = new System.Drawing.Point(48, 92);
			this.rbAllRessources.Name = "rbAllRessources";
			this.rbAllRessources.Size = new System.Drawing.Size(104, 24);
			this.rbAllRessources.TabIndex = 3;
			this.rbAllRessources.TabStop = true;
			this.rbAllRessources.Text = "All resources";
			// 
			// header3
			// 
			this.header3.BackColor = System.Drawing.SystemColors.Control;
			this.header3.CausesValidation = false;
			this.header3.Description = "Select the resources you want to include in your report";
			this.header3.Image = ((System.Drawing.Image)(resources.GetObject("header3.Image")));
			this.header3.Location = new System.Drawing.Point(0, 0);
			this.header3.Name = "header3";
			this.header3.Size = new System.Drawing.Size(492, 64);
			this.header3.TabIndex = 2;
			this.header3.Title = "Filter report";
			// 
			// wizardPage2
			// 
			this.wizardPage2.Controls.Add(this.lblPeriod);
			this.wizardPage2.Controls.Add(this.lblTo);
			this.wizardPage2.Controls.Add(this.lblFrom);
			this.wizardPage2.Controls.Add(this.dtpTo);
			this.wizardPage2.Controls.Add(this.header2);
			this.wizardPage2.Controls.Add(this.dtpFrom);
			this.wizardPage2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage2.IsFinishPage = false;
			this.wizardPage2.Location = new System.Drawing.Point(0, 0);
			this.wizardPage2.Name = "wizardPage2";
			this.wizardPage2.Size = new System.Drawing.Size(492, 313);
			this.wizardPage2.TabIndex = 10;
			this.wizardPage2.Visible = false;
			this.wizardPage2.CloseFromNext += new Gui.Wizard.PageEventHandler(this.wizardPage2_CloseFromNext);
			// 
			// lblPeriod
			// 
			this.lblPeriod.Location = new System.Drawing.Point(48, 92);
			this.lblPeriod.Name = "lblPeriod";
			this.lblPeriod.Size = new System.Drawing.Size(244, 23);
			this.lblPeriod.TabIndex = 5;
			this.lblPeriod.Text = "Define a time frame for the report";
			// 
			// lblTo
			// 
			this.lblTo.Location = new System.Drawing.Point(48, 156);
			this.lblTo.Name = "lblTo";
			this.lblTo.Size = new System.Drawing.Size(36, 16);
			this.lblTo.TabIndex = 4;
			this.lblTo.Text = "To:";
			// 
			// lblFrom
			// 
			this.lblFrom.Location = new System.Drawing.Point(48, 120);
			this.lblFrom.Name = "lblFrom";
			this.lblFrom.Size = new System.Drawing.Size(36, 23);
			this.lblFrom.TabIndex = 3;
			this.lblFrom.Text = "From:";
			// 
			// dtpTo
			// 
			this.dtpTo.Location = new System.Drawing.Point(88, 152);
			this.dtpTo.Name = "dtpTo";
			this.dtpTo.Size = new System.Drawing.Size(200, 21);
			this.dtpTo.TabIndex = 2;
			// 
			// header2
			// 
			this.header2.BackColor = System.Drawing.SystemColors.Control;
			this.header2.CausesValidation = false;
			this.header2.Description = "Define the time period for the report you want to generate";
			this.header2.Image = ((System.Drawing.Image)(resources.GetObject("header2.Image")));
			this.header2.Location = new System.Drawing.Point(0, 0);
			this.header2.Name = "header2";
			this.header2.Size = new System.Drawing.Size(492, 64);
			this.header2.TabIndex = 1;
			this.header2.Title = "Time Period";
			// 
			// dtpFrom
			// 
			this.dtpFrom.Location = new System.Drawing.Point(88, 116);
			this.dtpFrom.Name = "dtpFrom";
			this.dtpFrom.Size = new System.Drawing.Size(200, 21);
			this.dtpFrom.TabIndex = 0;
			// 
			// wpChooseRoute
			// 
			this.wpChooseRoute.Controls.Add(this.lblSummaryDescription);
			this.wpChooseRoute.Controls.Add(this.lblDetailedDesctiption);
			this.wpChooseRoute.Controls.Add(this.rbDetailedReport);
			this.wpChooseRoute.Controls.Add(this.hdrChooseRoute);
			this.wpChooseRoute.Controls.Add(this.rbSummaryReport);
			this.wpChooseRoute.Cursor = System.Windows.Forms.Cursors.Default;
			this.wpChooseRoute.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wpChooseRoute.IsFinishPage = false;
			this.wpChooseRoute.Location = new System.Drawing.Point(0, 0);
			this.wpChooseRoute.Name = "wpChooseRoute";
			this.wpChooseRoute.Size = new System.Drawing.Size(492, 313);
			this.wpChooseRoute.TabIndex = 9;
			this.wpChooseRoute.ShowFromNext += new System.EventHandler(this.wpChooseRoute_ShowFromNext);
			// 
			// lblSummaryDescription
			// 
			this.lblSummaryDescription.AutoSize = true;
			this.lblSummaryDescription.Location = new System.Drawing.Point(48, 172);
			this.lblSummaryDescription.Name = "lblSummaryDescription";
			this.lblSummaryDescription.Size = new System.Drawing.Size(422, 13);
			this.lblSummaryDescription.TabIndex = 3;
			this.lblSummaryDescription.Text = "This report type will create a summary about the availability of the selected res" +
				"ources.";
			// 
			// lblDetailedDesctiption
			// 
			this.lblDetailedDesctiption.AutoSize = true;
			this.lblDetailedDesctiption.Location = new System.Drawing.Point(48, 116);
			this.lblDetailedDesctiption.Name = "lblDetailedDesctiption";
			this.lblDetailedDesctiption.Size = new System.Drawing.Size(343, 13);
			this.lblDetailedDesctiption.TabIndex = 2;
			this.lblDetailedDesctiption.Text = "This report type will create a detailed overview of up- and downtimes.";
			// 
			// rbDetailedReport
			// 
			this.rbDetailedReport.Checked = true;
			this.rbDetailedReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbDetailedReport.Location = new System.Drawing.Point(32, 92);
			this.rbDetailedReport.Name = "rbDetailedReport";
			this.rbDetailedReport.Size = new System.Drawing.Size(156, 24);
			this.rbDetailedReport.TabIndex = 1;
			this.rbDetailedReport.TabStop = true;
			this.rbDetailedReport.Text = "Detailed report";
			// 
			// hdrChooseRoute
			// 
			this.hdrChooseRoute.BackColor = System.Drawing.SystemColors.Control;
			this.hdrChooseRoute.CausesValidation = false;
			this.hdrChooseRoute.Controls.Add(this.header1);
			this.hdrChooseRoute.Description = "This page allows to choose a full demonstration of all features or just a short " +
				"demo straight to an alternate finish page";
			this.hdrChooseRoute.Dock = System.Windows.Forms.DockStyle.Top;
			this.hdrChooseRoute.Image = ((System.Drawing.Image)(resources.GetObject("hdrChooseRoute.Image")));
			this.hdrChooseRoute.Location = new System.Drawing.Point(0, 0);
			this.hdrChooseRoute.Name = "hdrChooseRoute";
			this.hdrChooseRoute.Size = new System.Drawing.Size(492, 64);
			this.hdrChooseRoute.TabIndex = 0;
			this.hdrChooseRoute.Title = "Choose Route";
			// 
			// header1
			// 
			this.header1.BackColor = System.Drawing.SystemColors.Control;
			this.header1.CausesValidation = false;
			this.header1.Description = "Select the type of report you want to generate";
			this.header1.Dock = System.Windows.Forms.DockStyle.Top;
			this.header1.Image = ((System.Drawing.Image)(resources.GetObject("header1.Image")));
			this.header1.Location = new System.Drawing.Point(0, 0);
			this.header1.Name = "header1";
			this.header1.Size = new System.Drawing.Size(492, 64);
			this.header1.TabIndex = 9;
			this.header1.Title = "Report Type";
			// 
			// rbSummaryReport
			// 
			this.rbSummaryReport.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.rbSummaryReport.Location = new System.Drawing.Point(32, 148);
			this.rbSummaryReport.Name = "rbSummaryReport";
			this.rbSummaryReport.Size = new System.Drawing.Size(148, 24);
			this.rbSummaryReport.TabIndex = 1;
			this.rbSummaryReport.Text = "Summary report";
			// 
			// wizardPage1
			// 
			this.wizardPage1.Controls.Add(this.infoContainer1);
			this.wizardPage1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage1.IsFinishPage = false;
			this.wizardPage1.Location = new System.Drawing.Point(0, 0);
			this.wizardPage1.Name = "wizardPage1";
			this.wizardPage1.Size = new System.Drawing.Size(492, 313);
			this.wizardPage1.TabIndex = 1;
			// 
			// infoContainer1
			// 
			this.infoContainer1.BackColor = System.Drawing.Color.White;
			this.infoContainer1.Controls.Add(this.lblFinish);
			this.infoContainer1.Controls.Add(this.lblWelcome2);
			this.infoContainer1.Controls.Add(this.lblWelcome1);
			this.infoContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoContainer1.Image = ((System.Drawing.Image)(resources.GetObject("infoContainer1.Image")));
			this.infoContainer1.Location = new System.Drawing.Point(0, 0);
			this.infoContainer1.Name = "infoContainer1";
			this.infoContainer1.PageTitle = "Welcome to the Server Inspector Report Wizard";
			this.infoContainer1.Size = new System.Drawing.Size(492, 313);
			this.infoContainer1.TabIndex = 0;
			// 
			// lblFinish
			// 
			this.lblFinish.AutoSize = true;
			this.lblFinish.Location = new System.Drawing.Point(172, 288);
			this.lblFinish.Name = "lblFinish";
			this.lblFinish.Size = new System.Drawing.Size(111, 13);
			this.lblFinish.TabIndex = 13;
			this.lblFinish.Text = "Click Next to continue";
			// 
			// lblWelcome2
			// 
			this.lblWelcome2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblWelcome2.BackColor = System.Drawing.Color.White;
			this.lblWelcome2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblWelcome2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblWelcome2.Location = new System.Drawing.Point(172, 69);
			this.lblWelcome2.Name = "lblWelcome2";
			this.lblWelcome2.Size = new System.Drawing.Size(296, 16);
			this.lblWelcome2.TabIndex = 12;
			this.lblWelcome2.Text = "Server Inspector monitoring database.";
			// 
			// lblWelcome1
			// 
			this.lblWelcome1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblWelcome1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblWelcome1.Location = new System.Drawing.Point(172, 56);
			this.lblWelcome1.Name = "lblWelcome1";
			this.lblWelcome1.Size = new System.Drawing.Size(316, 16);
			this.lblWelcome1.TabIndex = 8;
			this.lblWelcome1.Text = "This Wizard will help you to create status reports from the";
			// 
			// wizardPage3
			// 
			this.wizardPage3.Controls.Add(this.infoPage1);
			this.wizardPage3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizardPage3.IsFinishPage = true;
			this.wizardPage3.Location = new System.Drawing.Point(0, 0);
			this.wizardPage3.Name = "wizardPage3";
			this.wizardPage3.Size = new System.Drawing.Size(492, 313);
			this.wizardPage3.TabIndex = 3;
			this.wizardPage3.ShowFromNext += new System.EventHandler(this.wizardPage3_ShowFromNext);
			// 
			// infoPage1
			// 
			this.infoPage1.BackColor = System.Drawing.Color.White;
			this.infoPage1.Controls.Add(this.label8);
			this.infoPage1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.infoPage1.Image = ((System.Drawing.Image)(resources.GetObject("infoPage1.Image")));
			this.infoPage1.Location = new System.Drawing.Point(0, 0);
			this.infoPage1.Name = "infoPage1";
            this.infoPage1.PageText = "You have successfully generated the requested report.";
            this.infoPage1.PageTitle = "Report generation complete";
			this.infoPage1.Size = new System.Drawing.Size(492, 313);
			this.infoPage1.TabIndex = 3;
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(172, 284);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(100, 23);
			this.label8.TabIndex = 10;
			this.label8.Text = "Press Finish to exit";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(492, 361);
			this.ControlBox = false;
			this.Controls.Add(this.wizard1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(436, 332);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Server Inspector Report Wizard";
			this.wizard1.ResumeLayout(false);
			this.wizardPage5.ResumeLayout(false);
			this.wizardPage5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbLoader2)).EndInit();
			this.wpFilter.ResumeLayout(false);
			this.wpFilter.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbLoader)).EndInit();
			this.wizardPage2.ResumeLayout(false);
			this.wpChooseRoute.ResumeLayout(false);
			this.wpChooseRoute.PerformLayout();
			this.hdrChooseRoute.ResumeLayout(false);
			this.wizardPage1.ResumeLayout(false);
			this.infoContainer1.ResumeLayout(false);
			this.infoContainer1.PerformLayout();
			this.wizardPage3.ResumeLayout(false);
			this.infoPage1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// WinForms needs a single-threaded apartment. Visual styles are enabled before the form is
		/// built, so its controls use the themed look.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			Application.Run(new Form1());
		}

		private void wizardPage2_ShowFromNext(object sender, System.EventArgs e)
		{
		 
		}

		private void wpPPP_ShowFromNext(object sender, System.EventArgs e)
		{
			wizard1.NextEnabled = false;
			wizard1.BackEnabled = false;
			wizard1.CancelEnabled = false;

			timPPP.Interval = 100;
			timPPP.Enabled = true;
		}

		private void timPPP_Tick(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// The finish page turns all three wizard buttons back on. This undoes any step that
		/// disabled them.
		/// </summary>
		private void wizardPage3_ShowFromNext(object sender, System.EventArgs e)
		{
			wizard1.NextEnabled = true;
			wizard1.BackEnabled = true;
			wizard1.CancelEnabled = true;
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			wizard1.BackTo(wizardPage1);
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			wizard1.Back();
		}

		private void button4_Click(object sender, System.EventArgs e)
		{
			wizard1.NextTo(wizardPage3);
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			wizard1.Next();
		}

		private void wpButtonJump_Close(object sender, Gui.Wizard.PageEventArgs e)
		{
			MessageBox.Show("This happened in the Close Event");
		}

		private void wpValidationDemo_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
		{
		}

		private void btnQuickFill_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Asks for confirmation on Cancel. The config is read again each time, so a language
		/// change applies without a restart. Any Language value other than "ENGLISH" (case ignored
		/// through ToUpper) gets the German question. Answering No sets e.Cancel, and the wizard
		/// stays open.
		/// </summary>
		private void wizard1_CloseFromCancel(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string strQuestion = string.Empty;
			string strTitle = string.Empty;
		    
			Config configReader = new Config();
			configReader.Read();

			if(configReader.Language.ToUpper() == "ENGLISH")
				strQuestion = "Do you really want to exit?";
			else
				strQuestion = "Möchten Sie wirklich beenden?";

			strTitle = "Information";
			if (MessageBox.Show(this, strQuestion, strTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				e.Cancel = true;
		}

		private void wpLicenceValidate_CloseFromBack(object sender, Gui.Wizard.PageEventArgs e)
		{
			e.Page = wpChooseRoute;
		}

		/// <summary>
		/// Both pickers keep the fixed MM/dd/yyyy display format whatever the chosen language.
		/// </summary>
		private void wizard1_Load(object sender, System.EventArgs e)
		{
			dtpFrom.Format = DateTimePickerFormat.Custom;
			dtpFrom.CustomFormat = "MM/dd/yyyy";
			dtpTo.Format = DateTimePickerFormat.Custom;
			dtpTo.CustomFormat = "MM/dd/yyyy";

			// Both language branches fill this text, so the "nothing to report" message never
			// shows empty.
			string nothingtext = string.Empty;
			Config configreader = new Config();
			configreader.Read();
			if(configreader.Language.ToUpper() == "ENGLISH")
			{
				lblFinish.Text = "Click Next to continue";
				infoContainer1.PageTitle = "Welcome to the Server Inspector Report Wizard";
				lblWelcome1.Text = "This Wizard will help you to create status reports from the";
				lblWelcome2.Text = "Server Inspector monitoring database.";
				header1.Title = "Report type";
				header1.Description = "Select the type of report you want to generate";
				rbDetailedReport.Text = "Detailed report";
				rbSummaryReport.Text = "Summary report";
				lblDetailedDesctiption.Text = "This report type will create a detailed overview of up- and downtimes.";
				lblSummaryDescription.Text = "This report type will create a summary about the availability of the selected resources.";
				header2.Title = "Time period";
				header2.Description = "Define the time period for the report you want to generate";
				lblFrom.Text = "From:";
				lblTo.Text = "To:";
				lblPeriod.Text = "Define a time frame for the report:";
				header3.Title = "Filter report";
				header3.Description = "Select the resources you want to include in your report";
				rbAllRessources.Text = "All resources";
				rbChooseRessources.Text = "The following resources";
				header4.Title = "Output";
				header4.Description = "Select the output format of your report";
				lblOutputPath.Text = "Output path";
				btnBrowse.Text = "Browse";
				infoPage1.PageText = "You have successfully generated the requested report.";
				infoPage1.PageTitle = "Report generation complete";
				nothingtext = "There are no checks in the database yet";
				btnSelectAll.Text = "Select all";
				btnDeselectAll.Text = "Deselect all";
			}
			else
			{
				lblFinish.Text = "Klicken Sie auf Weiter um fortzufahren";
				infoContainer1.PageTitle = "Willkommen beim Server Inspector Report Wizard";
				lblWelcome1.Text = "Dieser Wizard hilft Ihnen Status Reports aus der";
				lblWelcome2.Text = "Server Inspector Datenbank zu erstellen.";
				header1.Title = "Report Typ";
				header1.Description = "Wählen Sie den Typ des Reports, den Sie generieren möchten";
				rbDetailedReport.Text = "Detailierter Report";
				rbSummaryReport.Text = "Summenbericht";
				lblDetailedDesctiption.Text = "Dieser Report generiert eine detailierte Übersicht der Up- und Downzeiten.";
				lblSummaryDescription.Text = "Dieser Report generiert eine Zusammenfassung der Verfügbarkeit der Ressourcen.";
				header2.Title = "Zeitabschnitt";
				header2.Description = "Definieren Sie den Zeitabschnitt für den der Report generiert werden soll";
				lblFrom.Text = "Von:";
				lblTo.Text = "Bis:";
				lblPeriod.Text = "Zeitabschnitt für den Report:";
				header3.Title = "Report Filter";
				header3.Description = "Wählen Sie die Ressourcen die im Report erscheinen sollen";
				rbAllRessources.Text = "Alle Ressourcen";
				rbChooseRessources.Text = "Die folgenden Ressourcen";
				header4.Title = "Ausgabe";
				header4.Description = "Wählen Sie das Ausgabeformat";
				lblOutputPath.Text = "Ausgabepfad";
				btnBrowse.Text = "Durchsuchen";
				infoPage1.PageText = "Sie haben Ihren Report erfolgreich erstellt.";
				infoPage1.PageTitle = "Report fertig gestellt";
				nothingtext = "Es wurden noch keine Überwachungen durchgeführt";
				btnSelectAll.Text = "Alle selektieren";
				btnDeselectAll.Text = "Alle deselektieren";
			}
			
			// With zero resources there is nothing to report. The user sees the message and the
			// form closes during load, before any page that queries Checks is reached.
			if(ReportWizardEngine.Engine.GetResourcesCount() == 0)
			{
				MessageBox.Show(nothingtext, "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
				Close();
			}
	
		}

		private void DoLocalize()
		{
			Wizard wiz = wizard1;
			Config configreader = new Config();
			configreader.Read();
			if(configreader.Language.ToUpper() == "ENGLISH")
			{
				wiz.btnBack.Text = "< Back";
				wiz.btnNext.Text = "Next >";
			}
			else
			{
				wiz.btnBack.Text = "< Zurück";
				wiz.btnNext.Text = "Weiter >";
			}
		}

		/// <summary>
		/// Fills the resource list each time the filter page is entered through Next. Both lists
		/// are cleared first, so coming back does not add duplicates. Next stays disabled until
		/// loading ends, so the user cannot move on with a half-filled list.
		/// </summary>
		private void wpFilter_ShowFromNext(object sender, System.EventArgs e)
		{
			Wizard wiz = wizard1;			

			pbLoader.Visible = true;
			// Lets the loader image paint before the database calls below block the UI thread.
			Application.DoEvents();
			wiz.btnNext.Enabled = false;

			clbRessources.Items.Clear();
			GResources.Clear();
			// BeginUpdate stops the list from redrawing after every add. EndUpdate at the end
			// redraws it once.
			clbRessources.BeginUpdate();

			if(ReportWizardEngine.Engine.getDBType() == 0)
			{
				ArrayList resources = new ArrayList();
				OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
				OleDbCommand command = new OleDbCommand();
				// The Jet branch keeps only resources with checks inside the chosen dates. The
				// engine formats both bounds for Jet's #...# date literals.
				command.CommandText = "SELECT ResourceID FROM Checks WHERE CheckTime BETWEEN #" + ReportWizardEngine.Engine.FormatAccessFromDateTime(this.dtpFrom.Value.ToString()) + "# AND #" + ReportWizardEngine.Engine.FormatAccessToDateTime(this.dtpTo.Value.ToString()) + "# GROUP BY ResourceID";
				command.Connection = conn;
				conn.Open();
				OleDbDataReader reader = command.ExecuteReader();
				while(reader.Read())
				{		
					if(!reader.IsDBNull(0))
					{
						resources.Add(reader.GetString(0));
						Application.DoEvents();
					}
				}
				reader.Close();
				conn.Close();

				// Each resource gets its own connection and a scalar query. ExecuteScalar returns
				// the Server value of the first row only.
				for(int i = 0; i < resources.Count; i++)
				{
					string serverName = string.Empty;
					OleDbConnection queryConn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb");
					OleDbCommand queryCommand = new OleDbCommand();
					// OLE DB binds parameters by position to the ?, so the name given below is
					// just a label.
					queryCommand.CommandText = "SELECT DISTINCT Server FROM Checks WHERE ResourceID=?";
					queryCommand.Parameters.AddWithValue("@ResourceID", resources[i].ToString());
					queryCommand.Connection = queryConn;
					queryConn.Open();
					serverName = (string)queryCommand.ExecuteScalar();
					queryConn.Close();
					// The ID goes into GResources right before the matching list item is added,
					// which keeps the two index-aligned. For example, the third ID read is item 2
					// in both. Items start checked.
					GResources.Add(resources[i].ToString());
					clbRessources.Items.Add(serverName + " - " + ReportWizardEngine.Engine.GetResourceNameFromID(resources[i].ToString()) + ReportWizardEngine.Engine.GetResourceDescriptionFromID(resources[i].ToString()), true);
					Application.DoEvents();
				}
			}
			else if(ReportWizardEngine.Engine.getDBType() == 1)
			{
				System.Collections.ArrayList resources = new System.Collections.ArrayList();
				ServerInspector.Config configReader = new ServerInspector.Config();
				configReader.Read();
				string connectionString = "Server=" + configReader.MySqlServerHost + ";Database=serverinspector;Uid=" + configReader.MySqlServerUserName + ";Pwd=" + configReader.MySqlServerPassword + ";";
				MySqlConnection conn = new MySqlConnection(connectionString);
				MySqlCommand command = new MySqlCommand();
				// Unlike the Jet branch, this lists every ResourceID in Checks whatever the chosen
				// dates.
				command.CommandText = "SELECT ResourceID FROM Checks GROUP BY ResourceID";
				command.Connection = conn;
				conn.Open();
				MySqlDataReader reader = command.ExecuteReader();
				while(reader.Read())
				{		
					if(!reader.IsDBNull(0))
					{
						resources.Add(reader.GetString(0));
						Application.DoEvents();
					}
				}
				reader.Close();
				conn.Close();

				for(int i = 0; i < resources.Count; i++)
				{
					string serverName = string.Empty;
					MySqlConnection queryConn = new MySqlConnection(connectionString);
					MySqlCommand queryCommand = new MySqlCommand();
					queryCommand.CommandText = "SELECT DISTINCT Server FROM Checks WHERE ResourceID=@ResourceID";
					queryCommand.Parameters.AddWithValue("@ResourceID", resources[i].ToString());
					queryCommand.Connection = queryConn;
					queryConn.Open();
					serverName = (string)queryCommand.ExecuteScalar();
					queryConn.Close();
					GResources.Add(resources[i].ToString());
					clbRessources.Items.Add(serverName + " - " + ReportWizardEngine.Engine.GetResourceNameFromID(resources[i].ToString()) + ReportWizardEngine.Engine.GetResourceDescriptionFromID(resources[i].ToString()), true);
					Application.DoEvents();
			
				}
			}
			else if(ReportWizardEngine.Engine.getDBType() == 2)
			{
				System.Collections.ArrayList resources = new System.Collections.ArrayList();
				ServerInspector.Config configReader = new ServerInspector.Config();
				configReader.Read();
				string connectionString = "Server=" + configReader.SqlServerHost + ";Database=serverinspector;User ID=" + configReader.SqlServerUserName + " ;Password=" + configReader.SqlServerPassword + ";Connect Timeout=15;Trusted_Connection=False;";
				SqlConnection conn = new SqlConnection(connectionString);
				SqlCommand command = new SqlCommand();
				// Same as the MySQL branch: every ResourceID in Checks, with no date filter.
				command.CommandText = "SELECT ResourceID FROM Checks GROUP BY ResourceID";
				command.Connection = conn;
				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				while(reader.Read())
				{		
					if(!reader.IsDBNull(0))
					{
						resources.Add(reader.GetString(0));
						Application.DoEvents();
					}
				}
				reader.Close();
				conn.Close();

				for(int i = 0; i < resources.Count; i++)
				{
					string serverName = string.Empty;
					SqlConnection queryConn = new SqlConnection(connectionString);
					SqlCommand queryCommand = new SqlCommand();
					queryCommand.CommandText = "SELECT DISTINCT Server FROM Checks WHERE ResourceID=@ResourceID";
					queryCommand.Parameters.AddWithValue("@ResourceID", resources[i].ToString());
					queryCommand.Connection = queryConn;
					queryConn.Open();
					serverName = (string)queryCommand.ExecuteScalar();
					queryConn.Close();
					GResources.Add(resources[i].ToString());
					clbRessources.Items.Add(serverName + " - " + ReportWizardEngine.Engine.GetResourceNameFromID(resources[i].ToString()) + ReportWizardEngine.Engine.GetResourceDescriptionFromID(resources[i].ToString()), true);
					Application.DoEvents();
			
				}
			}
			// Any other backend value skips all three branches and leaves the list empty. Next
			// still comes back on.
			wiz.btnNext.Enabled = true;
			pbLoader.Visible = false;

			clbRessources.EndUpdate();
		}

		/// <summary>
		/// Writes one temporary report per resource as soon as the output page appears, before a
		/// format is picked, so the format only matters when the page is left. First it deletes
		/// leftover *.tmp files in Temp\Reports so earlier runs do not mix in.
		/// </summary>
		private void wizardPage5_ShowFromNext(object sender, System.EventArgs e)
		{
			Wizard wiz = wizard1;
			pbLoader2.Visible = true;
			DirectoryInfo di = new DirectoryInfo(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports");
			FileInfo[] fi = di.GetFiles("*.tmp");
			foreach(FileInfo fil in fi)
			{				
				fil.Delete();	
			}
			this.wizardPage5.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			wiz.btnNext.Enabled = false;
			
			// Index i is used on both GResources and clbRessources. This works only because
			// wpFilter_ShowFromNext fills them in the same order.
			for(int i = 0; i < this.GResources.Count; i++)
			{
				// In this loop, serverName holds the resource name plus its description, and
				// domainName holds the server name for the ID.
				string serverName = ReportWizardEngine.Engine.GetResourceNameFromID(GResources[i].ToString()) + ReportWizardEngine.Engine.GetResourceDescriptionFromID(GResources[i].ToString());
				string domainName = ReportWizardEngine.Engine.GetServerNameFromID(GResources[i].ToString());
				string domainDescription = ReportWizardEngine.Engine.GetServerDescriptionFromID(GResources[i].ToString());

				// With "All resources" selected, every ID is reported whatever its check box
				// shows. Otherwise only checked items are reported.
				if(this.rbAllRessources.Checked)
				{
					// The dates go to the engine as DateTime.ToString text, which follows the
					// current culture.
					ReportWizardEngine.Engine.GenerateRessourceReport(domainName, GResources[i].ToString(), dtpFrom.Value.ToString(), dtpTo.Value.ToString(), serverName, domainDescription);
				}
				else
				{
					if(this.clbRessources.GetItemChecked(i))
					{
						ReportWizardEngine.Engine.GenerateRessourceReport(domainName, GResources[i].ToString(), dtpFrom.Value.ToString(), dtpTo.Value.ToString(), serverName, domainDescription);
					}
				}
				Application.DoEvents();
			}
			this.wizardPage5.Cursor = System.Windows.Forms.Cursors.Default;
			wiz.btnNext.Enabled = true;
			pbLoader2.Visible = false;
		}

		/// <summary>
		/// Rebuilds both dates down to the second, dropping milliseconds, before comparing them.
		/// Equal dates pass. If From is 03/05 10:00 and To is 03/04 10:00, Compare returns more
		/// than 0 and setting e.Page keeps the user on this page.
		/// </summary>
		private void wizardPage2_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
		{
			DateTime dtFrom = dtpFrom.Value;
			DateTime dtTo = dtpTo.Value;

			DateTime dtFromN = new DateTime(dtFrom.Year, dtpFrom.Value.Month, dtpFrom.Value.Day, dtpFrom.Value.Hour, dtpFrom.Value.Minute, dtpFrom.Value.Second); ;
			DateTime dtToN = new DateTime(dtTo.Year, dtpTo.Value.Month, dtpTo.Value.Day, dtpTo.Value.Hour, dtpTo.Value.Minute, dtpTo.Value.Second);

			if(DateTime.Compare(dtFromN, dtToN) > 0)
			{
				MessageBox.Show("The from date must occour before the to date", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				e.Page = wizardPage2;
			}				
		}

		/// <summary>
		/// The two filter radio buttons share one group, so following only the "following
		/// resources" button covers both states. The list and its select buttons are usable only in
		/// that mode.
		/// </summary>
		private void rbChooseRessources_CheckedChanged(object sender, System.EventArgs e)
		{
			clbRessources.Enabled = rbChooseRessources.Checked;
			btnSelectAll.Enabled = rbChooseRessources.Checked;
			btnDeselectAll.Enabled = rbChooseRessources.Checked;
		}

		/// <summary>
		/// (char)34 is the double quote. It wraps the executable path and both file arguments so
		/// paths with spaces stay whole. The PDF is written under the reports folder with the given
		/// name.
		/// </summary>
		private void ConvertToPDF(string HtmlFile, string OutputFilename)
		{
			string FileName = (char)34 + SICore.getBasePath() + "report wizard\\wkhtmltopdf\\wkhtmltopdf.exe" + (char)34;
			string Parameters = (char)34 + HtmlFile + (char)34 + " " + (char)34 + SICore.GetLocalApplicationDataDirectory() + "reports\\" + OutputFilename + (char)34;
			Process p2 = Process.Start(FileName, Parameters);
			// Blocks until the converter exits, so the caller's next Process.Start opens a
			// finished PDF.
			p2.WaitForExit();
		}

		/// <summary>
		/// Builds the final report from the temporary per-resource files. The radio buttons in each
		/// group exclude each other, so exactly one type branch and one format block run. PDF first
		/// builds the HTML report and then converts it.
		/// </summary>
		private void wizardPage5_CloseFromNext(object sender, Gui.Wizard.PageEventArgs e)
		{
			if(this.rbDetailedReport.Checked)
			{
				if(this.rbHTML.Checked)
				{
					// Detailed HTML gets the dates as short date strings. The summary HTML below
					// gets the DateTime values, and the TXT variants get only the temp folder.
					ReportWizardEngine.Engine.GenerateHTMLDetailedReport(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports", this.dtpFrom.Value.ToShortDateString(), this.dtpTo.Value.ToShortDateString());
					// Starting a document path opens it in the program the shell associates with
					// that file type.
					Process.Start(SICore.GetLocalApplicationDataDirectory() + "reports\\report.html");
				}
				if(this.rbTXT.Checked)
				{
					ReportWizardEngine.Engine.GenerateTXTDetailedReport(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports");
					Process.Start(SICore.GetLocalApplicationDataDirectory() + "reports\\report.txt");
				}
				if(this.rbPDF.Checked)
				{
					ReportWizardEngine.Engine.GenerateHTMLDetailedReport(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports", this.dtpFrom.Value.ToShortDateString(), this.dtpTo.Value.ToShortDateString());
					ConvertToPDF(SICore.GetLocalApplicationDataDirectory() + "reports\\report.html", "report.pdf");
					Process.Start(SICore.GetLocalApplicationDataDirectory() + "reports\\report.pdf");
				}
			}
			else
			{
				if(this.rbHTML.Checked)
				{
					ReportWizardEngine.Engine.GenerateHTMLSummaryReport(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports", this.dtpFrom.Value, this.dtpTo.Value);
					Process.Start(SICore.GetLocalApplicationDataDirectory() + "reports\\summary.html");
				}
				if(this.rbPDF.Checked)
				{
					ReportWizardEngine.Engine.GenerateHTMLSummaryReport(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports", this.dtpFrom.Value, this.dtpTo.Value);
					ConvertToPDF(SICore.GetLocalApplicationDataDirectory() + "reports\\summary.html", "summary.pdf");
					Process.Start(SICore.GetLocalApplicationDataDirectory() + "reports\\summary.pdf");
				}
				if(this.rbTXT.Checked)
				{
					ReportWizardEngine.Engine.GenerateTXTSummaryReport(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports");
					Process.Start(SICore.GetLocalApplicationDataDirectory() + "reports\\summary.txt");
				}
			}
			// Empties Temp\Reports once the final report exists. wizardPage5_ShowFromNext also
			// clears .tmp files there on the next run.
			string[] files = Directory.GetFiles(SICore.GetLocalApplicationDataDirectory() + "Temp\\Reports\\");
			foreach(string s in files)
				File.Delete(s);
		}

		/// <summary>
		/// Prefills the date range every time the report-type page is shown, replacing any dates
		/// picked before. It uses the earliest and latest checktime in Checks. The DateTime casts
		/// need at least one row, since an empty table returns DBNull.
		/// </summary>
		private void wpChooseRoute_ShowFromNext(object sender, System.EventArgs e)
		{

			if(ReportWizardEngine.Engine.getDBType() == 0)
			{
				DateTime dtMin = DateTime.Now;
				string conn2 = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb";
				OleDbConnection conn = new OleDbConnection(conn2);
				OleDbCommand command1 = new OleDbCommand();
				command1.CommandText = "select min(checktime) from checks";
				command1.Connection = conn;
				conn.Open();
				dtMin = (DateTime)command1.ExecuteScalar();
				conn.Close();
				this.dtpFrom.Value = dtMin;
				string conn2a = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ServerInspector.SICore.GetLocalApplicationDataDirectory() + "db\\Checks.mdb";
				OleDbConnection conn3 = new OleDbConnection(conn2a);
				OleDbCommand command2 = new OleDbCommand();
				command2.CommandText = "select max(checktime) from checks";
				command2.Connection = conn3;
				conn3.Open();
				// dtMin is reused here for the maximum, which goes into dtpTo.
				dtMin = (DateTime)command2.ExecuteScalar();
				conn3.Close();
				this.dtpTo.Value = dtMin;
			}
			
			if(ReportWizardEngine.Engine.getDBType() == 1)
			{
				DateTime dtMin = DateTime.Now;
				ServerInspector.Config configReader = new ServerInspector.Config();
				configReader.Read();
				string connectionString = "Server=" + configReader.MySqlServerHost + ";Database=serverinspector;Uid=" + configReader.MySqlServerUserName + ";Pwd=" + configReader.MySqlServerPassword + ";";
				MySqlConnection conn = new MySqlConnection(connectionString);
				MySqlCommand command1 = new MySqlCommand();
				command1.CommandText = "select min(checktime) from Checks";
				command1.Connection = conn;
				conn.Open();
				dtMin = (DateTime)command1.ExecuteScalar();
				conn.Close();
				this.dtpFrom.Value = dtMin;
				
				MySqlConnection conn2 = new MySqlConnection(connectionString);
				MySqlCommand command2 = new MySqlCommand();
				command2.CommandText = "select max(checktime) from Checks";
				command2.Connection = conn2;
				conn2.Open();
				dtMin = (DateTime)command2.ExecuteScalar();
				conn2.Close();
				this.dtpTo.Value = dtMin;
			}

			if(ReportWizardEngine.Engine.getDBType() == 2)
			{
				DateTime dtMin = DateTime.Now;
				ServerInspector.Config configReader = new ServerInspector.Config();
				configReader.Read();
				// This connection string uses Uid and Pwd keys, while the filter page uses User ID
				// and Password for the same server.
				string connectionString = "Server=" + configReader.SqlServerHost + ";Database=serverinspector;Uid=" + configReader.SqlServerUserName + ";Pwd=" + configReader.SqlServerPassword + ";";
				SqlConnection conn = new SqlConnection(connectionString);
				SqlCommand command1 = new SqlCommand();
				command1.CommandText = "select min(checktime) from checks";
				command1.Connection = conn;
				conn.Open();
				dtMin = (DateTime)command1.ExecuteScalar();
				conn.Close();
				this.dtpFrom.Value = dtMin;
				
				SqlConnection conn2 = new SqlConnection(connectionString);
				SqlCommand command2 = new SqlCommand();
				command2.CommandText = "select max(checktime) from checks";
				command2.Connection = conn2;
				conn2.Open();
				dtMin = (DateTime)command2.ExecuteScalar();
				conn2.Close();
				this.dtpTo.Value = dtMin;
			}
		
		}

		/// <summary>
		/// Unchecks every item. This matters only in "following resources" mode, because "All
		/// resources" ignores the check boxes.
		/// </summary>
		private void btnDeselectAll_Click(object sender, System.EventArgs e)
		{
			for(int i =0; i < clbRessources.Items.Count; i++)
			{
				clbRessources.SetItemChecked(i, false);
			}
		}

		/// <summary>
		/// Checks every item, which restores the state the list is loaded in.
		/// </summary>
		private void btnSelectAll_Click(object sender, System.EventArgs e)
		{
			for(int i =0; i < clbRessources.Items.Count; i++)
			{
				clbRessources.SetItemChecked(i, true);
			}
		}
	}
}
