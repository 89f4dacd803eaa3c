using System;
using System.Linq;
using System.Windows.Forms;
using Telerik.OpenAccess.DSW.Core.AddinInstaller;
using Telerik.OpenAccess.DSW.Core.DALDependency;
using Telerik.OpenAccess.DSW.Core.ProjectDependency;

namespace DSWAddIn {
    /// <summary>
    /// Common base for wizard pages. MDIParent moves between pages with NavigateToNextScreen.
    /// </summary>
    public class FormBase : Form {
        public FormBase()
            : base()
        {
            // initialize property to avoid problems with looks of the pictures
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);  
        }

        /// <summary>
        /// The wizard window that hosts this page. Windows Forms under Mono refuses a form with an
        /// MDI parent in a panel's controls, so a page is hosted as a form that is not top-level;
        /// and as it disables the pages already shown when the wizard opens as a dialog, they are
        /// enabled again once the wizard shows.
        /// </summary>
        public new Form MdiParent
        {
            get { return TopLevel ? null : base.ParentForm; }
            set
            {
                if (TopLevel && value != null)
                {
                    value.Shown += (sender, e) => { Enabled = false; Enabled = true; };
                }
                TopLevel = value == null;
            }
        }

        /// <summary>
        /// Under Mono a hidden page keeps its cell of the wizard's table, and the next page would
        /// go to another cell; so a page that is hidden leaves the table.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            base.SetVisibleCore(value);
            if (!value && Parent is TableLayoutPanel)
            {
                Parent.Controls.Remove(this);
            }
        }

        /// <summary>
        /// A page loaded before the wizard shows reports itself hidden, so MDIParent leaves it in
        /// the table; a step page that joins the table therefore hides the step pages still there.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent is TableLayoutPanel && !(this is WizardStepsViewer))
            {
                foreach (FormBase page in Parent.Controls.OfType<FormBase>().Where(p => p != this && !(p is WizardStepsViewer)).ToList())
                {
                    page.Hide();
                }
            }
        }

        /// <summary>
        /// Steps are initialized before the picker is created, and MDIParent then loads
        /// WizardForms[0] right after this call.
        /// </summary>
        public void InitializeFirstScreen(IDAL dalFactory, IVSSolution solutionObject, WizardStepsHelper helper, IAddin addin) {
            helper.InitializeSteps();
            helper.CustomerDALPickerFrom = new CustomerDALPicker(dalFactory, solutionObject, helper, addin);
        }

        /// <summary>
        /// Base navigation method. Overriden methods in child classes call the ones in this base class after it has been checked that everything is Ok with the parameters
        /// </summary>
        /// <returns></returns>
        public virtual bool NavigateToNextScreen()
        {
            // Always true, so a page that does not override this never blocks Next.
            return true;
        }

        /// <summary>
        /// Adds a caption and its input control below each other, top at the given offset.
        /// </summary>
        protected void AddField(string caption, Control input, int top)
        {
            Controls.Add(new Label { Text = caption, Left = 10, Top = top, Width = 500 });
            input.SetBounds(10, top + 22, 400, input.Height);
            Controls.Add(input);
        }
    }
}
