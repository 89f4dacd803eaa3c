/*
 * Hosts the data services wizard. Its middle table shows a steps viewer in the left cell and one
 * step page at a time in the right cell, with Back, Next/Finish and Exit buttons below. The
 * constructor checks that a solution with projects is open, sets up the first screen through the
 * passed page, and loads the viewer and the first step. Navigation walks the helper's WizardForms
 * list by index and finds the current page by matching its Name against the viewer's
 * ActiveFormName. Each load hides the pages recorded in the helper's LoadedFormsNames, and Back
 * removes the page it leaves from that record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.OpenAccessEntity;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;


namespace DSWAddIn {
    public class MDIParent : Form {
        /// <summary>
        /// Created only when the constructor's checks pass. Its ActiveFormName is the only record
        /// of which step is current.
        /// </summary>
        private WizardStepsViewer wizardStepsViewer;
        /// <summary>
        /// Supplies the ordered step pages and the names of pages shown so far. The first screen
        /// receives it through InitializeFirstScreen.
        /// </summary>
        private WizardStepsHelper helper;
        private TableLayoutPanel tableLayoutPanel1;
        private TableLayoutPanel tableLayoutPanel2;
        private TableLayoutPanel tableLayoutPanel3;
        private TableLayoutPanel tableLayoutPanel4;
        /// <summary>
        /// Content table: column 0 holds the steps viewer and column 1 the current step page.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel5;
        private Button btnExit;
        /// <summary>
        /// Its Text, either Next or Finish, selects the branch taken in ButtonNext_Click.
        /// </summary>
        private Button btnNext;
        private Button btnBack;
        private Button btnHelp;
        private TableLayoutPanel tableLayoutPanel6;
        private Label label1;

        public MDIParent(IDAL dalFactory, IVSSolution solutionObject, FormBase formBase, WizardStepsHelper helper, IAddin addin) {
            InitializeComponent();
            InitializeGraphics(addin);
            this.helper = helper;
           
            if (CheckOpenSolution(solutionObject)) {
               
                // CheckSolutionProjects is given a callback that shows the no-projects message,
                // and its result decides whether the wizard may open.
                if (solutionObject.CheckSolutionProjects(() => { MessageBox.Show("There are no projects in loaded solution, please create a project first to start using Telerik Data Service wizard",
                    "Telerik OpenAccess Data Services Wizard | Project Creation Needed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk); 
                }))
                {
                    wizardStepsViewer = new WizardStepsViewer();
                    formBase.InitializeFirstScreen(dalFactory, solutionObject, this.helper, addin);
                    ValidToShow = true;
                }
                else
                {
                    ValidToShow = false;
                }
            } else {
                ValidToShow = false;
            }
            // Column 0 gets the viewer and column 1 the first entry of WizardForms, which becomes
            // ActiveFormName.
            if (ValidToShow) {
                LoadWizardStepsViewer();
                LoadChildForm(1, 0, this.helper.WizardForms[0], true);
            }
        }
        /// <summary>
        /// Sets image for main background and load standard dsw icon
        /// </summary>
        /// <param name="addin"></param>
        private void InitializeGraphics(IAddin addin) {
            // Both images are read from the add-in's graphics folder during construction, so a
            // missing file throws before the solution checks run.
            tableLayoutPanel1.BackgroundImage = new Bitmap(System.IO.Path.Combine(addin.GraphicsFoldePath, "DSW Background.BMP"));
            Icon = new Icon(String.Format("{0}\\EmptyDSW.ico", addin.GraphicsFoldePath));

        }

        /// <summary>
        /// Navigates from the given form and shows the next form of the wizard
        /// </summary>
        /// <param name="form"></param>
        public void GoTo(FormBase form) {
            // The given page becomes ActiveFormName first so that GetNextForm finds the page after
            // it. The next page is shown whatever NavigateToNextScreen returns.
            wizardStepsViewer.ActiveFormName = form.Name;
            form.NavigateToNextScreen();
            FormBase nextForm = GetNextForm();   
            // The given form stays behind the shown one, so Back can return to it.
            btnBack.Enabled = true;
            LoadChildForm(1, 0, nextForm, true);        
        }

        /// <summary>
        /// Indicate whether the current solution is valid to create a data service in or not. 
        /// </summary>
        public bool ValidToShow { get; set; }

        /// <summary>
        /// Replacing the helper changes the lists that all navigation and hiding read.
        /// </summary>
        public WizardStepsHelper Helper {
            get { 
                return helper; 
            }
            set {
                helper = value;   
            }
        }
       
        /// <summary>
        /// Check whether a solution is open or not
        /// </summary>
        /// <param name="solutionObject"></param>
        /// <returns></returns>
        private bool CheckOpenSolution(IVSSolution solutionObject) {
            // A null solution means none is open; the user is told and ValidToShow ends up false.
            if (solutionObject == null) {
                MessageBox.Show("There are no solutoins loaded yet, please open a solution to use Telerik Data Service wizard",
                     "Telerik OpenAccess Data Services Wizard | Loaded Solution Needed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;             
            }
            return true;
        }
        /// <summary>
        /// Loads a form in the tablelayoutpanel layout in a specific column and row
        /// </summary>
        /// <param name="column"></param>
        /// <param name="row"></param>
        /// <param name="childForm"></param>
        private void LoadChildForm(int column, int row, FormBase childForm, bool isbackColorTransperant) {
            // Pages shown earlier are hidden first. A FormBase that is hidden removes itself from
            // its table, which frees the cell for the new page.
            HideAllLoadedForms();
            // The FormBase setter makes the page non-top-level, which it must be before it can
            // join the table's controls.
            childForm.MdiParent = this;
            childForm.FormBorderStyle = FormBorderStyle.None;
            childForm.Dock = DockStyle.Fill;
            if (isbackColorTransperant) {
                childForm.BackColor = Color.Transparent;
            }
            childForm.Show();
            // Joining the table runs FormBase.OnParentChanged, which hides other step pages still
            // in it.
            tableLayoutPanel5.Controls.Add(childForm, column, row);
            // The viewer is never recorded or made active. A step page is recorded once, even when
            // revisited, and becomes the active step.
            if (childForm.Name != wizardStepsViewer.Name) {
                if (!helper.LoadedFormsNames.Contains(childForm.Name)) {
                    helper.LoadedFormsNames.Add(childForm.Name);
                }
                wizardStepsViewer.ActiveFormName = childForm.Name;
            }
        }
        /// <summary>
        /// Hides all loaded forms, that represent a step for a wizard including the loaded user controls
        /// </summary>
        private void HideAllLoadedForms() {
            // Each recorded name is looked up in WizardForms, and names with no matching page are
            // skipped.
            FormBase foundForm = null;
            foreach (String formName in helper.LoadedFormsNames) {
                 if (formName != wizardStepsViewer.Name) {
                foundForm = helper.WizardForms.Find((FormBase f) => {
                    return f != null && f.Name == formName;
                });
                if(foundForm != null && foundForm.Visible) {
                    foundForm.Hide();
                }         
            }
            }
        }
        /// <summary>
        /// Loads wizard steps viewer
        /// </summary>
        private void LoadWizardStepsViewer() {
            LoadChildForm(0, 0, wizardStepsViewer, true);
        }

        /// <summary>
        /// Gets next form to show in wizard
        /// </summary>
        /// <returns></returns>
        private FormBase GetNextForm() {
            // Finds the active page's index and returns the next page, relabelling Next on the
            // way. With four pages and page 2 active, page 3 is returned and, being last, turns
            // the button into Finish. When the active page is last or not found, null is returned
            // and the label stays unchanged.
            string activeFormName = wizardStepsViewer.ActiveFormName;
            List<FormBase> wizardForms = helper.WizardForms;
            for (int i = 0; i < wizardForms.Count; i++) {
                if (wizardForms[i] != null && wizardForms[i].Name == activeFormName) {
                    if (i + 1 < wizardForms.Count) {
                        if (i + 1 == wizardForms.Count - 1) {
                            btnNext.Text = "Finish";
                        }
                        else {
                            btnNext.Text = "Next";
                        }
                        return wizardForms[i + 1];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns the current form in the wizard
        /// </summary>
        /// <returns></returns>
        private FormBase GetCurrentForm() {
            // Same lookup as GetNextForm without moving; returns null when no page has the active
            // name.
            string activeFormName = wizardStepsViewer.ActiveFormName;
            List<FormBase> wizardForms = helper.WizardForms;
            for (int i = 0; i < wizardForms.Count; i++) {
                if (wizardForms[i].Name == activeFormName) {
                    return wizardForms[i];
                }
            }
            return null;
        }
        /// <summary>
        /// Returns previous form in the wizard
        /// </summary>
        /// <returns></returns>
        private FormBase GetPreviousForm() {
            // With page 1 active, page 0 is returned and Back is disabled, since nothing comes
            // before it. From page 0 itself, null is returned.
            string activeFormName = wizardStepsViewer.ActiveFormName;
            List<FormBase> wizardForms = helper.WizardForms;
            for (int i = 0; i < wizardForms.Count; i++) {
                if (wizardForms[i].Name == activeFormName) {
                    if (i - 1 >= 0) {
                        if (i - 1 == 0) {
                            btnBack.Enabled = false;
                        }
                        else {
                            btnBack.Enabled = true;
                        }
                        return wizardForms[i - 1];
                    }
                }
            }
            return null;
        }

        private void MDIParent_Load(object sender, EventArgs e) {
        }
        /// <summary>
        /// Exists the DSW and remove all loaded forms from wizard in order to be cleared.
        /// If wizard runs again it will start with the first form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ButtonExit_Click(object sender, EventArgs e) {
            // Clearing the record means a later run hides nothing left over. The form is only
            // hidden, so it can be shown again.
            helper.LoadedFormsNames = new List<string>();
            Hide();
        }
        /// <summary>
        /// Goes to the previous form of the wizard
        /// </summary>
        private void ButtonBack_Click(object sender, EventArgs e) {
            // Read before loading the previous page, because LoadChildForm replaces
            // ActiveFormName.
            string currentFormName = wizardStepsViewer.ActiveFormName;
            FormBase prevForm = GetPreviousForm();
            if (prevForm != null) {
                // Leaving the last page means the button leads forward again.
                if (btnNext.Text.Equals("Finish")) {
                    btnNext.Text = "Next";
                }
                btnNext.Enabled = true;
                LoadChildForm(1, 0, prevForm, true);
                // The name is removed only after the load, so the HideAllLoadedForms call inside
                // LoadChildForm still hides the page being left.
                if (helper.LoadedFormsNames.Contains(currentFormName)) {
                    helper.LoadedFormsNames.Remove(currentFormName);
                }
            }
        }
        /// <summary>
        /// Loads next form of the wizard and switch steps status if finish is reached
        /// </summary>
        private void ButtonNext_Click(object sender, EventArgs e) {
            FormBase nextForm;
            // GetNextForm sets Finish when the last page is reached, and Back resets it to Next.
            switch (btnNext.Text) {
                case "Next":
                    // A page keeps the wizard on itself by returning false from
                    // NavigateToNextScreen.
                    if (GetCurrentForm().NavigateToNextScreen()) {
                        nextForm = GetNextForm();
                        if (nextForm != null) {
                            btnBack.Enabled = true;
                            LoadChildForm(1, 0, nextForm, true);
                        }
                    }
                    break;
                case "Finish":
                    // As with Next, a false result keeps the wizard open on the last step.
                    if (GetCurrentForm().NavigateToNextScreen()) {
                        // Finishing only hides the wizard, and unlike Exit it keeps
                        // LoadedFormsNames.
                        this.Hide();
                    }
                    break;
            }
        }

        /// <summary>
        /// In this case I do not need to call the dispose, because app runs continously in the memory 
        /// and this will cause null exceptions on loading wizard forms because child forms cannot be initialized in main
        /// form.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing) {
            // base.Dispose is never reached, so the form and its controls stay alive for the next
            // run.
            this.Hide();
        }

        /// <summary>
        /// Builds three rows: a 72-pixel banner with the title, the content table filling the
        /// middle, and a 35-pixel button row. In that row Help is hidden, Back starts disabled, and
        /// Next starts with the text ButtonNext_Click switches on.
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.tableLayoutPanel2 = new TableLayoutPanel();
            this.tableLayoutPanel4 = new TableLayoutPanel();
            this.tableLayoutPanel6 = new TableLayoutPanel();
            this.label1 = new Label();
            this.tableLayoutPanel3 = new TableLayoutPanel();
            this.btnExit = new Button();
            this.btnNext = new Button();
            this.btnBack = new Button();
            this.btnHelp = new Button();
            this.tableLayoutPanel5 = new TableLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackgroundImageLayout = ImageLayout.Stretch;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel5, 0, 1);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Margin = new Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 72F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 35F));
            this.tableLayoutPanel1.Size = new Size(744, 500);
            this.tableLayoutPanel1.TabIndex = 4;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.BackColor = Color.Transparent;
            this.tableLayoutPanel2.BackgroundImage = Properties.Resources.app_banner;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 11F));
            this.tableLayoutPanel2.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 89F));
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel4, 1, 0);
            this.tableLayoutPanel2.Dock = DockStyle.Fill;
            this.tableLayoutPanel2.Location = new Point(0, 0);
            this.tableLayoutPanel2.Margin = new Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new Size(744, 72);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.BackColor = Color.Transparent;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 70F));
            this.tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
            this.tableLayoutPanel4.Controls.Add(this.tableLayoutPanel6, 0, 0);
            this.tableLayoutPanel4.Dock = DockStyle.Fill;
            this.tableLayoutPanel4.Location = new Point(81, 0);
            this.tableLayoutPanel4.Margin = new Padding(0);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new Size(663, 72);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 300F));
            this.tableLayoutPanel6.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 158F));
            this.tableLayoutPanel6.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel6.Dock = DockStyle.Fill;
            this.tableLayoutPanel6.Location = new Point(3, 3);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 1;
            this.tableLayoutPanel6.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new Size(458, 66);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.label1.Font = new Font("Arial", 20F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.FromArgb(193, 32, 5);
            this.label1.Location = new Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(294, 66);
            this.label1.TabIndex = 1;
            this.label1.Text = "Data Services Wizard";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.BackColor = Color.Transparent;
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.78947F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 36.84211F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.78947F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.78947F));
            this.tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 15.78947F));
            this.tableLayoutPanel3.Controls.Add(this.btnExit, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnNext, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnBack, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.btnHelp, 0, 0);
            this.tableLayoutPanel3.Dock = DockStyle.Fill;
            this.tableLayoutPanel3.Location = new Point(0, 465);
            this.tableLayoutPanel3.Margin = new Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new Size(744, 35);
            this.tableLayoutPanel3.TabIndex = 1;
            // 
            // btnExit
            // 
            this.btnExit.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.btnExit.AutoSize = true;
            this.btnExit.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new Point(628, 4);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new Size(113, 27);
            this.btnExit.TabIndex = 4;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new EventHandler(this.ButtonExit_Click);
            // 
            // btnNext
            // 
            this.btnNext.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.btnNext.AutoSize = true;
            this.btnNext.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnNext.Location = new Point(511, 4);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(111, 27);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new EventHandler(this.ButtonNext_Click);
            // 
            // btnBack
            // 
            this.btnBack.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.btnBack.AutoSize = true;
            this.btnBack.Enabled = false;
            this.btnBack.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnBack.Location = new Point(394, 4);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(111, 27);
            this.btnBack.TabIndex = 2;
            this.btnBack.Text = "Back";
            this.btnBack.UseVisualStyleBackColor = true;
            this.btnBack.Click += new EventHandler(this.ButtonBack_Click);
            // 
            // btnHelp
            // 
            this.btnHelp.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.btnHelp.AutoSize = true;
            this.btnHelp.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.btnHelp.Location = new Point(3, 4);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new Size(111, 27);
            this.btnHelp.TabIndex = 3;
            this.btnHelp.Text = "Help";
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.Visible = false;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.BackColor = Color.Transparent;
            this.tableLayoutPanel5.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
            this.tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 80F));
            this.tableLayoutPanel5.Dock = DockStyle.Fill;
            this.tableLayoutPanel5.Location = new Point(3, 75);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel5.Size = new Size(738, 387);
            this.tableLayoutPanel5.TabIndex = 2;
            // 
            // MDIParent
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(744, 500);
            this.Controls.Add(this.tableLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.IsMdiContainer = true;
            this.MaximizeBox = false;
            this.Name = "MDIParent";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Telerik OpenAccess Data Services Wizard December CTP";
            this.Load += new EventHandler(this.MDIParent_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
